/*
 * Shows either a count panel or a countdown panel for a TimeRecoverData: a positive val shows the
 * count, and zero or less shows the time until recovery. Both texts are filled in either case.
 */
using UnityEngine;
using MiniJSON;

namespace ellania.Boss {
public class BossTimePopup : MonoBehaviour{

	#region data

	private	GameObject	ok_object_;

	private	TextMesh	ok_count_;

	private	GameObject	ng_object_;

	private	TextMesh	ng_time_;
		
	private	TimeRecoverData	recover_data_;
	
	#endregion

	#region public function

	public void setTimePopup( TimeRecoverData in_data)
	{
		recover_data_ = in_data;
		if(0<recover_data_.val){
			ok_object_.SetActive(true);
			ng_object_.SetActive(false);
		}else{
			ok_object_.SetActive(false);
			ng_object_.SetActive(true);
		}
		ok_count_.text = recover_data_.val.ToString();
		ng_time_.text = _getRecoverTime(recover_data_.time_recover_sec);

	}

	#endregion
	
	#region private function

	/// <summary>
	/// Same split as on the party button: 3725 seconds gives 1 hour, 2 minutes and 5 seconds, with
	/// hours reduced modulo 60.
	/// </summary>
	private	string	_getRecoverTime( int in_time)
	{
		int aa = in_time;
		int bb = (int)Mathf.Floor( aa /60);
		int cc = (int)Mathf.Floor( bb /60);
		aa = aa % 60;
		bb = bb % 60;
		cc = cc % 60;
		return "あと "+cc+" 時間  "+bb+" 分  "+aa+" 秒";
	}

	#endregion

}

}

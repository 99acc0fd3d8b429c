/*
 * Party-screen button that shows a recovery countdown read from the user's time recovery entry at
 * index 2. It can also switch its item info image and tap handling on or off together.
 */
using UnityEngine;
using MiniJSON;

namespace ellania.Boss {
public class BossInfoPartyButton : MonoBehaviour {

	[SerializeField]
	private	TextMesh	text_time_;

	[SerializeField]
	private	GameObject	image_info_;

	[SerializeField]
	private	tk2dUIItem	item_info_;

	public	virtual void setTime()
	{
		UserData user_data = GameSystem.instance.game_data.user_data;
		TimeRecoverData recover_data = user_data.time_recover[2];
		text_time_.text = _getRecoverTime(recover_data.time_recover_sec);
	}
	
	public	void	SetActive( bool in_active )
	{
		gameObject.SetActive(in_active);
	}


	public	void	setItemInfo( bool	in_active)
	{
		image_info_.SetActive(in_active);
		item_info_.enabled = in_active;
	}

	#region private function


	/// <summary>
	/// Splits seconds into hours, minutes and seconds; for 3725 it gives 1, 2 and 5. Hours are also
	/// reduced modulo 60.
	/// </summary>
	private	string	_getRecoverTime( int in_time)
	{
		int aa = in_time;
		int bb = (int)Mathf.Floor( aa /60);
		int cc = (int)Mathf.Floor( bb /60);
		aa = aa % 60;
		bb = bb % 60;
		cc = cc % 60;
		return cc+"時間"+bb+"分"+aa+"秒";
	}

	#endregion
}

}

/*
 * Slides the start button in and out with one PointMoveAnimation, and handles its tap by closing
 * BossInfoMain and marking an entry.
 */
using UnityEngine;
using MiniJSON;

namespace ellania.Boss {
public class BossInfoStart : MonoBehaviour {
	
	[SerializeField]
	private PointMoveAnimation	point_move_;
	
	#region property
	
	public	bool	is_move_end { get { return point_move_.isEnd(); } }
	
	#endregion
	
	public void open()
	{
		point_move_.current_idx = 0;
		point_move_.resetCurrentdPoint();
		point_move_.setPoint(1);
	}
	
	public void close()
	{
		point_move_.current_idx = 1;
		point_move_.resetCurrentdPoint();
		point_move_.setPoint(2);
	}
	
	public void resetPoint( int index)
	{
		point_move_.current_idx = index;
		point_move_.resetCurrentdPoint();
	}

	/// <summary>
	/// Acts only when no launcher push is pending and the info menu is not mid-transition. It then
	/// turns the launcher off, plays the select sound, closes the screen and sets is_entry.
	/// </summary>
	private	void	_pushStart()
	{
		if(Singleton<BossInfoMain>.instance.is_launcher_push == false && Singleton<BossInfoMain>.instance.info_menu.is_move==false){
			Singleton<BossInfoMain>.instance.is_launcher = false;
			Singleton<BossInfoMain>.instance.playSe("select");
			Singleton<BossInfoMain>.instance.close();
			Singleton<BossInfoMain>.instance.is_entry = true;
		}
	}
}

}

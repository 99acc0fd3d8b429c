/*
 * Slides the party cost display along one PointMoveAnimation. open goes from index 0 toward point
 * 1, close goes from index 1 toward point 2, and resetPoint repositions at an index without
 * calling setPoint.
 */
using UnityEngine;
using MiniJSON;

namespace ellania.Boss {
public class BossInfoPartyCost : MonoBehaviour {
	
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
}

}

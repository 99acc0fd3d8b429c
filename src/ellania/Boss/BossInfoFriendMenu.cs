/*
 * Slides the friend list panel in and out and coordinates with BossInfoMain's flags. While a slide
 * runs, is_move blocks a second open or close and the launcher is turned off. Opening turns the
 * launcher back on only after both the slide and any screen fade have ended; closing leaves it off
 * and raises is_helper_end instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

namespace ellania.Boss {

public class BossInfoFriendMenu : MonoBehaviour {

	[SerializeField]
	private	ellania.Map.FriendList			friend_list_;

	[SerializeField]
	private	PointMoveAnimation	point_move_;

	private	bool				is_move_;

	#region property

	public	ellania.Map.FriendList	friend_list{
		get{ return friend_list_; }
	}	

	public	bool	is_move_end { get { return point_move_.isEnd(); } }

	public	bool	is_move { get { return is_move_; } }
	
	#endregion

	public void open()
	{
		if(is_move_ == false){
			StartCoroutine(openCoroutine());
		}
	}

	public void close()
	{
		if(is_move_ == false){
			StartCoroutine(closeCoroutine());
		}
	}

	private	IEnumerator	openCoroutine( )
	{
		is_move_ = true;
		// is_helper_end stays false from the start of an open until a close completes.
		Singleton<BossInfoMain>.instance.is_launcher = false;
		Singleton<BossInfoMain>.instance.is_helper_end = false;
		resetPoint(0);
		openMenu();
		while(true)
		{
			if(is_move_end){
				break;
			}
			yield return null;
		}
		// Waits for GameSystem's fade to stop before handing control back to the launcher, even
		// when the slide ended earlier.
		while(true)
		{
			if(GameSystem.instance.fade.is_fadeing==false){
				break;
			}
			yield return null;
		}
		Singleton<BossInfoMain>.instance.is_launcher = true;
		is_move_ = false;
		yield return null;
	}

	private	IEnumerator	closeCoroutine( )
	{
		is_move_ = true;
		Singleton<BossInfoMain>.instance.is_launcher = false;
		resetPoint(1);
		closeMenu();
		while(true)
		{
			if(is_move_end){
				break;
			}
			yield return null;
		}
		Singleton<BossInfoMain>.instance.is_helper_end = true;
		is_move_ = false;
		yield return null;
	}
	
	public void openMenu()
	{
		point_move_.current_idx = 0;
		point_move_.resetCurrentdPoint();
		point_move_.setPoint(1);
	}
	
	public void closeMenu()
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

/*
 * Runs the party selection menu's slide-in and slide-out, moving the top and bottom
 * PointMoveAnimations and the party cost panel together. It also exposes its map party, battle
 * button and item button to other code. It blocks reentry with is_move and turns BossInfoMain's
 * launcher off during a transition; an open turns the launcher back on, while a close sets
 * is_party_end instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

namespace ellania.Boss {

public class BossInfoPartyMenu : MonoBehaviour {

	[SerializeField]
	private	BossInfoPartyTitle	party_title_;

	[SerializeField]
	private	BossInfoPartyCost	party_cost_;

	[SerializeField]
	private	ellania.Map.MapParty	map_party_;

	[SerializeField]
	private	PointMoveAnimation	move_top_;

	[SerializeField]
	private	PointMoveAnimation	move_bottom_;

	[SerializeField]
	private	GameObject			button_battle_;

	[SerializeField]
	private	BossInfoPartyButton			button_item_;

	private	bool				is_move_;

	#region property

	public	bool is_move { get { return is_move_; }	}

	/// <summary>
	/// Only the top and bottom animations are checked; the party cost panel's own movement is not
	/// waited on.
	/// </summary>
	public	bool	is_move_end
	{
		get{
			bool endFlg = false;
			if(move_top_.isEnd() && move_bottom_.isEnd()){
				endFlg = true;
			}
			return endFlg;
		}
	}

	public	ellania.Map.MapParty	map_party
	{ get { return map_party_; } }

	public	GameObject	button_battle
	{ get { return button_battle_; } }

	public	BossInfoPartyButton		button_item
	{ get { return button_item_; } }

	public	BossInfoPartyCost		party_cost
	{ get { return party_cost_; } }

	#endregion

	/// <summary>
	/// Toggles only the party title object; the rest of the menu is left as it is.
	/// </summary>
	public	void	setActive( bool	in_active )
	{
		party_title_.gameObject.SetActive( in_active);
	}

	/// <summary>
	/// Refreshes the title, then the recovery countdown on the item button.
	/// </summary>
	public	void	setData()
	{
		party_title_.setData();
		button_item_.setTime();
	}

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

	#region private function

	private	IEnumerator	openCoroutine( )
	{
		is_move_ = true;
		Singleton<BossInfoMain>.instance.is_launcher = false;
		// is_party_end stays false from here until a close finishes.
		Singleton<BossInfoMain>.instance.is_party_end = false;
		resetPoint(0);
		openMenu();
		while(true)
		{
			if(is_move_end){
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
		Singleton<BossInfoMain>.instance.is_party_end = true;
		is_move_ = false;
		yield return null;
	}
	
	public void openMenu()
	{
		party_cost_.open();
		move_top_.current_idx = 0;
		move_top_.resetCurrentdPoint();
		move_top_.setPoint(1);
		move_bottom_.current_idx = 0;
		move_bottom_.resetCurrentdPoint();
		move_bottom_.setPoint(1);
	}
	
	public void closeMenu()
	{
		party_cost_.close();
		move_top_.current_idx = 1;
		move_top_.resetCurrentdPoint();
		move_top_.setPoint(2);
		move_bottom_.current_idx = 1;
		move_bottom_.resetCurrentdPoint();
		move_bottom_.setPoint(2);
	}

	/// <summary>
	/// Puts both animations at the same index so the top and bottom start their next move from
	/// matching points.
	/// </summary>
	public void resetPoint( int index)
	{
		move_top_.current_idx = index;
		move_top_.resetCurrentdPoint();
		move_bottom_.current_idx = index;
		move_bottom_.resetCurrentdPoint();
	}

	#endregion
}

}

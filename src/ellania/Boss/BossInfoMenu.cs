/*
 * Coordinates the boss info screen's main menu. open and close start the matching slide on six
 * parts at once: BossInfoMain's back button and menu title, plus this menu's title, tab, start
 * button and boss. Each then waits until every part reports its move ended. The launcher is off
 * for the whole transition; a finished open turns it back on, while a finished close leaves it off
 * and sets is_end. is_move stops a second transition from starting while one runs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;

namespace ellania.Boss {

public class BossInfoMenu : MonoBehaviour {
	
	[SerializeField]
	private	BossInfoTitle	title_;
	
	[SerializeField]
	private	BossInfoTab		tab_;
	
	[SerializeField]
	private	BossInfoStart	start_;
	
	[SerializeField]
	private	BossInfoBoss	boss_;
	
	private	bool			is_end_;
	private	bool			is_move_;

	#region property
	public	BossInfoTitle		title{
		get{ return title_; }
	}
	
	public	BossInfoTab			tab{
		get{ return tab_;}
	}
	
	public	BossInfoStart		start{
		get{return start_;}
	}
	
	public	BossInfoBoss		boss{
		get{ return boss_; }
	}

	public 	bool				is_end{ 
		get{ return is_end_; }
		set{ is_end_ = value; }
	}

	public	bool	is_move { get { return is_move_; } }

	#endregion

	public	void	init(){
		tab_.init();
	}

	/// <summary>
	/// Starts loading the battle's boss character, then refreshes the title.
	/// </summary>
	public void setData( BossBattleData in_battle_data)
	{
		boss_.setCharacter(in_battle_data.boss_character_id);
		title_.setData();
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

	/// <summary>
	/// Checks all six parts without stopping early; any single unfinished part keeps the result
	/// false.
	/// </summary>
	private	bool	isEnd()
	{
		bool endFlg = true;
		if(Singleton<BossInfoMain>.instance.back_button.is_move_end == false){
			endFlg = false;
		}
		if(Singleton<BossInfoMain>.instance.menu_title.is_move_end == false){
			endFlg = false;
		}
		if(title_.is_move_end == false){
			endFlg = false;
		}
		if(tab_.is_move_end == false){
			endFlg = false;
		}
		if(start_.is_move_end == false){
			endFlg = false;
		}
		if(boss_.is_move_end == false){
			endFlg = false;
		}
		
		return endFlg;
	}

	private	IEnumerator	openCoroutine( )
	{
		is_move_ = true;
		Singleton<BossInfoMain>.instance.is_launcher = false;
		Singleton<BossInfoMain>.instance.back_button.open();
		Singleton<BossInfoMain>.instance.menu_title.open();
		title_.open();
		tab_.open();
		start_.open();
		boss_.open();
		while(true)
		{
			if(isEnd()){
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
		Singleton<BossInfoMain>.instance.back_button.close();
		Singleton<BossInfoMain>.instance.menu_title.close();
		title_.close();
		tab_.close();
		start_.close();
		boss_.close();
		while(true)
		{
			if(isEnd()){
				break;
			}
			yield return null;
		}
		// is_end becomes true only after every part has finished closing; only the public setter
		// can clear it again.
		is_end_ = true;
		is_move_ = false;
		yield return null;
	}
	#endregion

}

}

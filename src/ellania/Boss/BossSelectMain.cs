/*
 * Scene controller for boss selection. Start waits until GameSystem exists and is initialized,
 * then sets up the portal manager, subscribes to launcher and header button events, and enables
 * the main PlayMaker state machine. A launcher or header tap changes scene only when is_launcher
 * is on, no push is pending and no fade is visible; after that, is_launcher_push blocks further
 * taps. OnDestroy unsubscribes and re-enables the launcher panel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using MiniJSON;

using ellania.Portal;

namespace ellania.Boss {
public class BossSelectMain : SceneMain<BossSelectMain> {
	
	[SerializeField]
	private	BossAreaMenu		area_menu_;

	[SerializeField]
	private	BossLevelList		level_list_;

	[SerializeField]
	private	PlayMakerFSM		main_fsm_;

	[SerializeField]
	private	BossBackButton		back_button_;

	[SerializeField]
	private	BossMenuTitle		menu_title_;

	[SerializeField]
	private	AndroidBackKey		android_back_key_;

	[SerializeField]
	public	BossSystemRecoveryData	recovery_data_ = new BossSystemRecoveryData();

	private	bool				is_launcher_;
	private	bool				is_launcher_push_;

	#region property
	/// <summary>
	/// Setting this also enables or disables the portal launcher panel, so the panel follows the
	/// flag.
	/// </summary>
	public	bool	is_launcher{
		get{ return is_launcher_;}
		set{
			is_launcher_  = value;
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( is_launcher_);
		}
	}

	public	bool	is_launcher_push{
		get{ return is_launcher_push_; }
		set{ is_launcher_push_ = value; }
	}

	public	BossBackButton	back_button{
		get{ return back_button_; }
	}
	
	public	BossMenuTitle	menu_title{
		get{ return menu_title_; }
	}
	
	public	BossAreaMenu	area_menu{
		get{ return area_menu_; }
	}
	
	public	BossLevelList	level_list{
		get{ return level_list_; }
	}
	
	public	PlayMakerFSM	main_fsm{
		get{ return main_fsm_; }
	}

	public	BossSystemRecoveryData	recovery_data{
		get{ return recovery_data_; }
		set{ recovery_data_ = value;}
	}

	public	AndroidBackKey	android_back_key{
		get{ return android_back_key_; }
	}

	#endregion

	public void cacheQuestID( int in_quest_id)
	{
		GameSystem.instance.game_data.boss_cache_data_.quest_id = in_quest_id;
	}

	public void cacheQuestAP( int in_ap)
	{
		GameSystem.instance.game_data.boss_cache_data_.ap = in_ap;
	}

	public void cacheRankID( int in_rank_id)
	{
		GameSystem.instance.game_data.boss_cache_data_.rank_id = in_rank_id;
	}

	public void cacheSelect( int in_select_id)
	{
		GameSystem.instance.game_data.boss_cache_data_.select_id = in_select_id;
	}
	
	void Awake()
	{
	}

	void Start()
	{
		StartCoroutine(InitializeCoroutine());
	}

	/// <summary>
	/// Polls every frame, since GameSystem may not exist or be initialized yet when Start runs.
	/// </summary>
	private IEnumerator InitializeCoroutine( )
	{
		while(true)
		{
			if(GameSystem.instance != null && GameSystem.instance.initialized)
			{
				break;
			}
			yield return null;
		}

		GameSystem.portal_manager.Init ();
		GameSystem.portal_manager._launcher_ctrl._push_event += new Portal.PushEventHandler (_pushLauncherButton);
		GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += new Portal.PushStrongestFinalsEventHandler(_pushHeaderButton);
		
		is_launcher_push_ = false;
		main_fsm_.enabled = true;
		yield return null;
	}

	#region push event

	/// <summary>
	/// The boss menu BGM is stopped before the scene change is tried. The panel is disabled only if
	/// that attempt set is_launcher_push_, and is_launcher_ itself is left unchanged.
	/// </summary>
	private	void	_pushLauncherButton(string in_scene_name)
	{
		if(is_launcher_ == true && is_launcher_push_ == false){
			Singleton<BossSelectMain>.instance.playSe("select");
			if(Singleton<BossSelectMain>.instance.isPlayBgm("bgm_boss_menu"))
			{
				Singleton<BossSelectMain>.instance.stopBgm();
			}
			_pushHeaderAndLauncherEvent(in_scene_name);
			
			if(is_launcher_push_ == true){
				GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			}
		}
	}

	private	void	_pushHeaderButton()
	{
		if(is_launcher_ == true && is_launcher_push_ == false){
			_pushHeaderAndLauncherEvent(GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name);
		}
	}
	
	/// <summary>
	/// Any fade alpha above zero returns without changing state, so a tap during a visible fade
	/// does nothing.
	/// </summary>
	private	void	_pushHeaderAndLauncherEvent(string in_scene_name)
	{
		if(GameSystem.instance.fade.color.a>0) return;
		
		if(is_launcher_ == true && is_launcher_push_ == false){
			
			// While a fade is running the scene is not changed and the push flag stays clear,
			// so a later tap can try again.
			if(GameSystem.instance.fade.is_fadeing == false){
				GameSystem.scene_manager.setScene(in_scene_name);
				GameSystem.instance.popup_window.Close();
				Singleton<BossSelectMain>.instance.stopBgm();
				is_launcher_push_ = true;
			}

		}
	}

	/// <summary>
	/// Removing a newly created delegate with the same target and method unsubscribes the handler
	/// added in InitializeCoroutine.
	/// </summary>
	void OnDestroy()
	{
		if( GameSystem.portal_manager != null){
			GameSystem.portal_manager._launcher_ctrl._push_event -= new Portal.PushEventHandler (_pushLauncherButton);
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= new Portal.PushStrongestFinalsEventHandler(_pushHeaderButton);
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
		}
		// The BGM is stopped only when neither the area menu nor the level list has reached its
		// end state.
		if(!area_menu_.is_end && !level_list_.is_end){
			stopBgm();
		}
	}

	#endregion
}


/// <summary>
/// Serializable snapshot of boss scene state: the chosen friend and battle, quest id, scene, tab
/// and menu names, area data, and ranking and friend lists. The scene name defaults to BossSystem,
/// and the lists start empty.
/// </summary>
[Serializable]
public class BossSystemRecoveryData
{
	public	FriendData						friend_data_;
	public	BossBattleData					battle_data_;
	
	public	int								current_quest_id_;

	public	string							scene_name_ = "BossSystem";
	public	string							tab_name_ = string.Empty;
	public	List<BossBattleAreaData>		area_data_ = new List<BossBattleAreaData>();
	
	public	string							menu_name_ = string.Empty;
	public	List<BossBattleRankingData>		ranking_list_ = new List<BossBattleRankingData>();
	public	List<FriendData>				friend_list_ = new List<FriendData>();

}

/// <summary>
/// Plain cache kept on the game data; cacheQuestID, cacheQuestAP, cacheRankID and cacheSelect write
/// quest_id, ap, rank_id and select_id.
/// </summary>
public class BossSystemCacheData{
	public	bool	battle;
	public	int		score;
	public	int		quest_id;
	public	int		rank_id;
	public	int		select_id;
	public	int		ap;
}

}

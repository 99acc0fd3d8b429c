/*
 * Scene controller for the branch menu. Awake gives each configured button its scene name, starts
 * its move animation toward point 1, hooks the launcher and header events and hides the guard.
 * Launcher or header pushes change scene directly, but only when no fade is showing or running.
 * OnDestroy removes the hooks and re-enables the launcher panel.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Branch
{
	public class BranchMain : SceneMain<BranchMain>
	{
		[SerializeField]
		private List<ButtonData> button_list_;
		[SerializeField]
		private AndroidBackKey android_back_key_;

		private PlayMakerFSM main_fsm_;

		[SerializeField]
		private GameObject guard_collider_;

		/// <summary>
		/// Per-button settings from the inspector; next_scene_name is copied into the button's
		/// scene_name in Awake.
		/// </summary>
		[System.Serializable]
		private class ButtonData
		{
			public BranchButton button;
			public PointMoveAnimation button_move_;
			public BranchType type = BranchType.None;
			public string next_scene_name = string.Empty;
		}

		public enum BranchType : int
		{
			Party,
			CharaList,
			Training,
			Evolution,
			Disposal,
			Slot,
			BattlePiece,
			AbilityCard,
			None,
		}

		public AndroidBackKey android_back_key
		{
			get{ return android_back_key_; }
		}

		public PlayMakerFSM main_fsm
		{
			get{ return main_fsm_; }
		}

		/// <summary>
		/// Every entry of type BattlePiece is greyed out on its own sprite and on its first child's
		/// sprite, and its 2D collider is disabled so it cannot be pressed.
		/// </summary>
		public void noOpenBattlePieceButton()
		{
			foreach( var data in button_list_ )
			{
				if( data.type == BranchType.BattlePiece )
				{
					tk2dSprite sprite_object = data.button.gameObject.GetComponent<tk2dSprite>();
					sprite_object.color = Color.gray;
					BoxCollider2D collider = data.button.gameObject.GetComponent<BoxCollider2D>();
					collider.enabled = false;
					sprite_object = data.button.gameObject.transform.GetChild(0).GetComponent<tk2dSprite>();
					sprite_object.color = Color.gray;
				}
			}
		}

		public GameObject guard_collider
		{
			get{ return guard_collider_; }
		}

		private void Awake()
		{
			main_fsm_ = gameObject.GetComponent<PlayMakerFSM>();
			foreach( var data in button_list_ )
			{
				data.button.scene_name = data.next_scene_name;
				// Starts each button moving to point 1; IsButtonStop later checks when this has
				// finished.
				data.button_move_.setPoint( 1 );
			}

			GameSystem.portal_manager.Init();
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;

			// The guard starts off here, and BranchMainState turns it on at enter.
			guard_collider_.SetActive( false );

			playBgm(0);
		}

		private void OnDestroy()
		{
			if( GameSystem.portal_manager._launcher_ctrl != null )
			{
				GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
				// The header event is unhooked only inside the launcher null check.
				GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
				GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
			}
		}

		/// <summary>
		/// Only the first button's animation is checked, and it stands in for all of them.
		/// </summary>
		public bool IsButtonStop()
		{
			if( button_list_[0].button_move_.isEnd() )
			{
				return true;
			}

			return false;
		}

		private void _pushLauncherButton( string in_scene_name )
		{
			_pushHeaderAndLauncherEvent( in_scene_name );
		}

		private void _pushHeaderButton()
		{
			_pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
		}

		private void _pushHeaderAndLauncherEvent( string in_scene_name )
		{
			// Any fade alpha above zero blocks the change, in addition to the is_fadeing check
			// below.
			if( GameSystem.instance.fade.color.a > 0 )
			{
				return ;
			}

			if( !GameSystem.instance.fade.is_fadeing )
			{
				object data = null;

				// Only the "Setting" scene gets a payload, a new SettingData; every other scene
				// gets null.
				if( in_scene_name == "Setting" )
				{
					data = new Setting.SettingData();
				}

				// The guard goes up before the scene change so no further taps are handled.
				guard_collider_.SetActive( true );

				playSe( "select" );
				GameSystem.scene_manager.setScene( in_scene_name, data );
			}
		}

		private void _back()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );

			guard_collider_.SetActive( true );
			playSe( "cancel" );
			main_fsm_.SendEvent( "Back" );
		}
	}

}  // namespace ellania.Branch

/*
 * The scene root for invite code entry. It exposes the top panel and the popup window to the FSM
 * states, and holds the server response text that the popup state reads. It turns button handlers
 * into events on the PlayMakerFSM of the same GameObject. It also subscribes to the portal's
 * launcher and header buttons, so either one changes the scene unless a fade is running.
 */
using UnityEngine;
using ellania.Portal;

namespace ellania.InviteCode
{
	public class InviteCodeMain : SceneMain<InviteCodeMain>
	{

		[SerializeField]
		private	InviteCodeTop			invite_code_top_ = null;
		public InviteCodeTop invite_code_top
		{
			get
			{
				return invite_code_top_;
			}
		}
		
		[SerializeField]
		private	InviteCodePopupWindow	popup_window_ = null;
		public InviteCodePopupWindow popup_window
		{
			get
			{
				return popup_window_;
			}
		}
		
		//	WEBによる帰り値文字列
		public string response_text
		{
			get;
			set;
		}
		
		//	ライフサイクル
		private PlayMakerFSM main_fsm_;
		
		//	次のシーン
		private string next_scene_name_		= string.Empty;
		public string next_scene_name
		{
			get
			{
				return next_scene_name_;
			}
		}
		
		private void Awake()
		{
			// The cached FSM is used by every handler that sends an event below.
			main_fsm_ = gameObject.GetComponent< PlayMakerFSM >();

			GameSystem.portal_manager.Init();
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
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
			//	フェード中なら処理しない
			if(GameSystem.instance.fade.is_fadeing == false)
			{
				playSe( "select" );
				GameSystem.scene_manager.setScene( in_scene_name, null );
				
				GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
				GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
			}
		}
		
		void OnDestroy()
		{
			// Removing them again here covers leaving the scene by any other route; removing a
			// handler that is absent has no effect on a C# event.
			GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
		}
		
		/// <summary>
		/// Each of these handlers plays a sound and sends one FSM event; the FSM's transitions
		/// decide what follows.
		/// </summary>
		private void _back()
		{
			playSe( "cancel" );
			main_fsm_.SendEvent( "Back" );
		}
		
		private void _pushTextArea()
		{
			playSe( "select" );
			main_fsm_.SendEvent( "Touch" );
		}
		
		private void _send()
		{
			playSe( "select" );
			main_fsm_.SendEvent( "Done" );
		}
		
		private void _pushPopup()
		{
			// Sends PlayMaker's FINISHED event, with no sound effect.
			main_fsm_.SendEvent( "FINISHED" );
		}
		
	}
}

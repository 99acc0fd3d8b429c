/*
 * Scene controller for the card list. It holds the FSM, guard, list holder, popup and info slide,
 * plus the next scene name and payload that others read when the FSM leaves through "Back". A
 * launcher or header push stores the chosen scene and sends "Back" with the guard up;
 * CardListHolder uses the same route for character info. OnDestroy removes the portal hooks.
 */
using UnityEngine;

namespace ellania.CardList
{
	public class CardListMain : SceneMain<CardListMain>
	{
		#region serialize member
		
		[SerializeField]
		private GameObject guard_collider_;

		[SerializeField]
		private CardListHolder card_list_holder_;

		[SerializeField]
		private CardListPopup popup_;

		[SerializeField]
		private InfoSlide info_slide_;

		#endregion

		#region private member

		private PlayMakerFSM main_fsm_;

		private object next_scene_param_;

		/// <summary>
		/// "Branch" is the destination when nothing else has set a scene.
		/// </summary>
		private string next_scene_name_ = "Branch";

		public PlayMakerFSM main_fsm
		{
			get{ return main_fsm_; }
		}

		public CardListHolder card_list_holder
		{
			get{ return card_list_holder_; }
		}

		public string next_scene_name
		{
			get{ return next_scene_name_; }
			set{ next_scene_name_ = value; }
		}

		public object next_scene_param
		{
			get{ return next_scene_param_; }
			set{ next_scene_param_ = value; }
		}

		public CardListPopup popup
		{
			get{ return popup_; }
		}

		public InfoSlide info_slide
		{
			get{ return info_slide_; }
		}


		public GameObject guard_collider
		{
			get{ return guard_collider_; }
		}

		#endregion

		#region MonoBehaviour override function

		private void Awake()
		{
			main_fsm_ = gameObject.GetComponent<PlayMakerFSM>();

			GameSystem.portal_manager.Init();
			GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;

			guard_collider_.SetActive( false );
			
			playBgm(0);
		}

		private void _pushLauncherButton( string in_scene_name )
		{
			_pushHeaderAndLauncherEvent( in_scene_name );
		}

		private void _pushHeaderButton()
		{
			_pushHeaderAndLauncherEvent( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
		}

		/// <summary>
		/// Unlike BranchMain, this path does not check the fade before switching.
		/// </summary>
		private void _pushHeaderAndLauncherEvent( string in_scene_name )
		{
			guard_collider_.SetActive( true );
			
			playSe( "select" );
			
			next_scene_name_ = in_scene_name;
			main_fsm_.SendEvent( "Back" );
		}

		private void OnDestroy()
		{
			if( GameSystem.portal_manager._launcher_ctrl != null )
			{
				GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
				GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
				// The launcher panel is re-enabled when the scene goes away.
				GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
			}
		}

		#endregion
	}

}  // namespace ellania.CardList

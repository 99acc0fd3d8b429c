namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class SearchPopState :  HutongGames.PlayMaker.FsmStateAction
		{
			public ScaleAnimation search_popup_Info_;

			public FriendItem friend_item_;

			SearchSceneMain search_main_instance_;

			public SearchPopState(){}
			
			public override void OnEnter()
			{
				search_popup_Info_.play();
				search_main_instance_ = Singleton<SearchSceneMain>.instance;
				search_main_instance_.android_back_key.back += _back;
				search_main_instance_.search_area.SetActive( false );
				search_main_instance_.event_listener.pushProfill   += _profill;
				search_main_instance_.event_listener.goCharacter += _goCharacter;
				
				search_main_instance_.block_collider.enabled = true;

				// Filled from search_data, which SearchConectState set on success.
				friend_item_.selectUser( search_main_instance_.search_data );
				friend_item_.not_friend_main = true;
				friend_item_.is_search_main = true;
			}

			public override void OnExit()
			{
				if( search_main_instance_ != null )
				{
					search_main_instance_.android_back_key.back -= _back;
					search_main_instance_.event_listener.pushProfill   -= _profill;
					search_main_instance_.event_listener.goCharacter -= _goCharacter;
					search_main_instance_.block_collider.enabled = false;
				}
				
				search_popup_Info_.reverse();
			}

			/// <summary>
			/// Saves the typed ID so SearchMainState can run the same search again after returning
			/// from the character view.
			/// </summary>
			private void _goCharacter(  FriendData in_data )
			{
				FriendSwitchData data_ = GameSystem.scene_manager.getParameter() as FriendSwitchData;
				if( data_ != null )
				{
					data_.input_search_id_ = Singleton<SearchSceneMain>.instance.search_id_top.input_id.input_search_id_;
				}
				base.Fsm.Event( "Character" );
				search_main_instance_.playSe( "select" );
			}

			private void _profill( FriendData in_data )
			{
				friend_item_._pushProfill( in_data );
				base.Fsm.Event( "Profill" );
				search_main_instance_.playSe( "select" );
			}

			private void _back()
			{
				search_main_instance_.playSe( "cancel" );
				// Sent to main_fsm, a different FSM from the one this action belongs to.
				search_main_instance_.main_fsm.SendEvent( "Close" );
			}
		}
	}
}

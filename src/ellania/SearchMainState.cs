/*
 * Shows the idle search screen. On entry it fills the follow counters from the global user data,
 * unblocks input, and shows the search area. The Android back key fires "Back" and raises the
 * guard collider. When returning with a saved search ID, it restores that ID and fires "Search"
 * right away. The mask goes transparent on entry and back to kPopupFadeAlpha on exit.
 */
namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class SearchMainState :  HutongGames.PlayMaker.FsmStateAction
		{
			public SpriteNumber current_follow_num_;

			public SpriteNumber max_follow_num_;

			SearchSceneMain search_main_instance_;

			public SearchMainState(){}

			public override void OnEnter()
			{
				UserData user_data_ = GameSystem.instance.game_data.user_data;
				search_main_instance_ = Singleton<SearchSceneMain>.instance;

				current_follow_num_.number = user_data_.follow_num;
				max_follow_num_.number = user_data_.follow_max;

				Singleton<SearchSceneMain>.instance.block_collider.enabled = false;
				search_main_instance_.search_area.SetActive( true );
				search_main_instance_.mask.FadeAlphaTo( 0f );

				Singleton<SearchSceneMain>.instance.android_back_key.back        	+= _androidBackButton;

				// Runs last, so an immediate "Search" event leaves a fully set-up screen.
				_checkParameter();
			}

			public override void OnExit()
			{
				if( Singleton<SearchSceneMain>.instance != null )
				{
					Singleton<SearchSceneMain>.instance.android_back_key.back 	-= _androidBackButton;
				}
				search_main_instance_.mask.FadeAlphaTo( Constants.kPopupFadeAlpha );
			}

			/// <summary>
			/// SearchPopState._goCharacter stores the typed ID before leaving; restoring it here
			/// repeats the search on return. The stored ID is cleared first, so the search repeats
			/// only once.
			/// </summary>
			private void _checkParameter()
			{
				FriendSwitchData data_ = GameSystem.scene_manager.getParameter() as FriendSwitchData;

				if( data_ != null && data_.input_search_id_.Length > 0 )
				{
					search_main_instance_.search_id_top.input_id.input_search_id_ = data_.input_search_id_;
					data_.input_search_id_ = string.Empty;
					base.Fsm.Event( "Search" );
				}
			}
			private void _androidBackButton()
			{
				Singleton<SearchSceneMain>.instance.playSe( "cancel" );
				base.Fsm.Event( "Back" );
				Singleton<SearchSceneMain>.instance.guard_collider.SetActive( true );
			}
		}
	}
}


/*
 * Drives the idle friend-list state. On entry it clears the current selection, hooks list, sort
 * and popup events on the FriendMain singleton, resets animations and collider, and checks whether
 * a saved user should be reselected. Each row action stores the chosen FriendData in select_data
 * before firing an FSM event, so the states that follow read the user from there. Sorting rebuilds
 * the visible list in place. Every handler added in OnEnter is removed in OnExit, so events fire
 * only while this state is active.
 */
namespace ellania
{
	namespace Friend
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class FriendMainState :  HutongGames.PlayMaker.FsmStateAction
		{
			public PointMoveAnimation follow_num_anime_;

			FriendMain friendmain_instance_;

			public FriendMainState(){}

			public override void OnEnter()
			{
				friendmain_instance_ = Singleton<FriendMain>.instance;
				// Cleared so that no selection is carried over from an earlier visit; the row
				// handlers set it again before any transition.
				friendmain_instance_.select_data  = null;

				//リスナーの登録
				friendmain_instance_.event_listener.back       += _back;
				friendmain_instance_.event_listener.sort       += _sort;
				friendmain_instance_.event_listener.sort_order += _sort_order;
				friendmain_instance_.event_listener.regist	   += _regist;
				friendmain_instance_.event_listener.unregist   += _unregist;
				friendmain_instance_.event_listener.pushProfill += _profill;
				friendmain_instance_.event_listener.goCharacter += _goCharacter;
				friendmain_instance_.android_back_key.back 	   += _back;

				// The list mask goes fully transparent here and back to kPopupFadeAlpha in OnExit,
				// so the list is dimmed while other states are active.
				friendmain_instance_.list_mask.FadeAlphaTo( 0f );

				friendmain_instance_.list_anime_top.setPoint( 1 );
				follow_num_anime_.setPoint( 1 );

				friendmain_instance_.block_collider.enabled = false;

				friendmain_instance_.slide_object.setPoint( 1 );

				// Runs after all listeners are hooked, so an event fired from it lands in a fully
				// set-up state.
				_checkParameter();
			}

			public override void OnExit()
			{
				friendmain_instance_.event_listener.back       -= _back;
				friendmain_instance_.event_listener.sort       -= _sort;
				friendmain_instance_.event_listener.sort_order -= _sort_order;
				friendmain_instance_.event_listener.regist	   -= _regist;
				friendmain_instance_.event_listener.unregist   -= _unregist;
				friendmain_instance_.event_listener.pushProfill -= _profill;
				friendmain_instance_.event_listener.goCharacter -= _goCharacter;
				friendmain_instance_.android_back_key.back 	   -= _back;

				// Undoes the transparency set on entry so the list looks dimmed behind the next
				// popup state.
				friendmain_instance_.list_mask.FadeAlphaTo( Constants.kPopupFadeAlpha );
			}

			public void _back()
			{
				base.Fsm.Event( "Back" );
				friendmain_instance_.playSe( "cancel" );
				// Enables the guard collider, presumably to stop further taps while the Back
				// transition runs.
				friendmain_instance_.guard_collider.SetActive( true );
			}

			/// <summary>
			/// Moves to the next sort type in enum order and wraps to kPlayTime when the step
			/// reaches kMax, then rebuilds the list with the current order kept.
			/// </summary>
			public void _sort()
			{
				FriendSort.SortType type_ = ( FriendSort.SortType )((int)friendmain_instance_.current_sort + 1 );

				if( type_ == FriendSort.SortType.kMax )
				{
					type_ = FriendSort.SortType.kPlayTime;
				}

				friendmain_instance_.current_sort = type_;

				// The sorted list is built from the current item_list first, and only then are the
				// rows deleted and recreated from that result.
				System.Collections.Generic.List<FriendData> list_ = Singleton<FriendMain>.instance.friend_list.setSort( type_, friendmain_instance_.current_sort_order, friendmain_instance_.friend_list.item_list );

				friendmain_instance_.friend_list.deleteItemList();

				friendmain_instance_.friend_list.createItemList( list_ );

				Singleton<FriendMain>.instance.setSortText( ( int )type_ );

				Singleton<FriendMain>.instance.playSe( "select" );
			}

			/// <summary>
			/// Flips between Ascending and Descending and rebuilds the list, keeping the current
			/// sort type.
			/// </summary>
			public void _sort_order()
			{
				friendmain_instance_.current_sort_order = friendmain_instance_.current_sort_order == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;

				System.Collections.Generic.List<FriendData> list_ = Singleton<FriendMain>.instance.friend_list.setSort( friendmain_instance_.current_sort, friendmain_instance_.current_sort_order, friendmain_instance_.friend_list.item_list );

				friendmain_instance_.friend_list.deleteItemList();
				
				friendmain_instance_.friend_list.createItemList( list_ );

				Singleton<FriendMain>.instance.setSortOrder( friendmain_instance_.current_sort_order );

				Singleton<FriendMain>.instance.playSe( "select" );
			}

			/// <summary>
			/// Selects the row's user, loads it into the shared detail item, and fires "Regist".
			/// </summary>
			public void _regist( FriendData in_data )
			{
				friendmain_instance_.select_data = in_data;
				friendmain_instance_.select_friend_data.selectUser( in_data );
				base.Fsm.Event( "Regist" );
				friendmain_instance_.playSe( "select" );
			}

			/// <summary>
			/// Same as _regist but fires "Unregist".
			/// </summary>
			public void _unregist( FriendData in_data )
			{
				friendmain_instance_.select_data = in_data;
				friendmain_instance_.select_friend_data.selectUser( in_data );
				base.Fsm.Event( "Unregist" );
				friendmain_instance_.playSe( "select" );
			}

			public void _profill( FriendData in_data )
			{
				friendmain_instance_.select_data = in_data;
				friendmain_instance_.select_friend_data._pushProfill( in_data );
				base.Fsm.Event( "Profill" );
				friendmain_instance_.playSe( "select" );
			}

			/// <summary>
			/// Saves the list's scroll value in the scene parameter; unlike the popup states it
			/// does not set prev_user_id_, so no popup is reopened for this user.
			/// </summary>
			public void _goCharacter( FriendData in_data )
			{
				friendmain_instance_.select_data = in_data;
				FriendSwitchData data_ = GameSystem.scene_manager.getParameter() as FriendSwitchData;
				data_.scroll_value_ = friendmain_instance_.friend_list.scroll_area.Value;
				base.Fsm.Event( "Character" );
				friendmain_instance_.playSe( "select" );
			}


			public void _pushYes()
			{
				base.Fsm.Event( "FINISHED" );
				friendmain_instance_.playSe( "select" );
			}

			public void _pushNo()
			{
				base.Fsm.Event( "Back" );
				friendmain_instance_.playSe( "cancel" );
			}

			/// <summary>
			/// Reopens a follow or unfollow prompt after coming back from the character view. The
			/// popup states store the user id in prev_user_id_ before leaving. For example, with
			/// prev_user_id_ = 42 on the follow list, the row with user_id 42 is selected and
			/// "Unregist" fires. The value is then reset to 0 so the prompt fires only once.
			/// </summary>
			void _checkParameter()
			{
				FriendSwitchData data_ = GameSystem.scene_manager.getParameter() as FriendSwitchData;
				if( data_ == null || data_.prev_user_id_ <= 0 )
				{
					return ;
				}

				System.Collections.Generic.List<FriendData> list_ = Singleton<FriendMain>.instance.friend_list.item_list;

				foreach( FriendData base_ in list_ )
				{
					if( base_.user_id != data_.prev_user_id_ ){ continue; }

					friendmain_instance_.select_data = base_;
					friendmain_instance_.select_friend_data.selectUser( base_ );
					// On the follow list the choice is to unfollow; on any other list type it is
					// to follow.
					base.Fsm.Event( Singleton<FriendMain>.instance.list_type == ListType.kFollow ? "Unregist" : "Regist" );

					break;
				}

				// Reset even when no row matched, so a stale id is not retried on the next entry.
				data_.prev_user_id_ = 0;
			}
		}
	}
}

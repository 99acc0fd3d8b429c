/*
 * While the friend scene's main state is active, answers the Android back key by playing the
 * cancel sound and firing the FSM's "Back" event, and skips it during a fade. OnEnter subscribes
 * the handler and OnExit removes it, so it is bound only in this state.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Friend
{
	//フレンドシーンのメインFSM:
	[ActionCategory("Friend")]
	public class FriendSceneMainState : FsmStateAction
	{
		//セーブ情報
		private FriendSceneMain friend_main_ = null;

		public override void OnEnter()
		{
			friend_main_ = Singleton<FriendSceneMain>.instance;
			//Android BackKeyコールバック設定
			friend_main_.android_back_key.back += _androidBackButton;
		}

		public override void OnExit()
		{
			friend_main_.android_back_key.back -= _androidBackButton;
		}

		//=====================================================================
		//private function :

		private void _androidBackButton()
		{
			if( !( GameSystem.instance.fade.is_fadeing ) )
			{
				friend_main_.playSe( "cancel" );
				Fsm.Event( "Back" );
			}
		}
	}
}

using System.Collections.Generic;

namespace ellania.RecoverPopup
{
	/**
	 * AP回復アイテム未所持
	 */
	[HutongGames.PlayMaker.ActionCategory("RecoverPopup")]
	public class RecoverNoItemPopupState : HutongGames.PlayMaker.FsmStateAction
	{
		//	AP回復メインクラス
		private RecoverPopupMain recover_main_;

		//	次ステート判定
		private string event_name_ = string.Empty;

		/**
		 * コンストラクタ
		 */
		public RecoverNoItemPopupState() {}

		/**
		 * 開始
		 */
		public override void OnEnter()
		{
			recover_main_ = Singleton<RecoverPopupMain>.instance;
			recover_main_.android_back_key.back += _back;

			//	Laを無効にする
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );

			//	遷移先リセット
			event_name_ = string.Empty;

			_openWindow();
		}

		/**
		 * 更新
		 */
		public override void OnUpdate()
		{
			//	ボタンが押されたら
			if( event_name_ != string.Empty )
			{
				recover_main_.android_back_key.back -= _back;

				Fsm.Event( event_name_ );
			}
		}

		/**
		 * 終了時
		 */
		public override void OnExit()
		{
			//	Laを有効にする
			GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
		}

		//	ウインドウを開く
		private void _openWindow()
		{
			string  message = string.Empty;

			var list = new List< KeyValuePair<PopupWindow.ButtonType , tk2dButton.ButtonHandlerDelegate>>();

			// The message is fixed whatever recover_type is.
			message = "マリアピースが足りません";

			list.Add( new KeyValuePair<PopupWindow.ButtonType , tk2dButton.ButtonHandlerDelegate>
			         ( PopupWindow.ButtonType.OK , _okCallBack ));	

			// This uses the shared system popup, not the recovery window. OnUpdate waits until
			// a button has set the next event.
			GameSystem.instance.popup_window.Open( message , list );
		}

		//	ボタンを押した
		private void _okCallBack( tk2dButton in_source )
		{
			//	SE
			GameSystem.instance.audio_system.PlaySe( recover_main_.recover_se_list[0] );

			event_name_ = "Back";
		}

		//	バック判定
		private void _back()
		{		
			_okCallBack( null );
			// The event name is set before the popup closes, so the FSM receives "Back".
			GameSystem.instance.popup_window.Close();
		}
	}
}

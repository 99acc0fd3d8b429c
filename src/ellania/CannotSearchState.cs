/*
 * Shows a fixed error message in the shared game popup window, with one OK button, and waits for
 * it to be dismissed. Pressing OK or the Android back key fires "Touch" on the state machine. The
 * two paths differ only in the sound they play. The back-key handler is hooked on entry and
 * unhooked on exit.
 */
using System.Collections.Generic;

namespace ellania
{
	namespace Friend 
	{
		[HutongGames.PlayMaker.ActionCategory( "Friend" )]
		public class CannotSearchState :  HutongGames.PlayMaker.FsmStateAction
		{
			public ScaleAnimation search_not_popUp_;

			public UnityEngine.TextMesh popup_text_;

			public CannotSearchState(){}

			public override void OnEnter()
			{
				// The callback list holds a single OK entry, so the popup shows one button wired
				// to _okCallback.
				PopupOpen( "自身を検索することはできません。" );
				Singleton<SearchSceneMain>.instance.android_back_key.back        += _androidBackButton;
			}

			public override void OnExit()
			{
				// Guarded against a null singleton; without the check, unhooking would throw when
				// the search scene instance is gone.
				if( Singleton<SearchSceneMain>.instance != null )
				{
					Singleton<SearchSceneMain>.instance.android_back_key.back -= _androidBackButton;
				}

				search_not_popUp_.reverse(); 
			}

			/// <summary>
			/// The button source is not used; any OK press just plays the select sound and fires
			/// "Touch".
			/// </summary>
			private void _okCallback( tk2dButton in_source )
			{
				Singleton<SearchSceneMain>.instance.playSe( "select" );
				base.Fsm.Event( "Touch" );
			}

			private void _androidBackButton()
			{
				Singleton<SearchSceneMain>.instance.playSe( "cancel" );
				base.Fsm.Event( "Touch" );
			}

			private void PopupOpen( string in_message)
			{
				List<KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>> list_ = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
				list_.Add( new KeyValuePair<PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>( PopupWindow.ButtonType.OK, _okCallback ) );
				GameSystem.instance.popup_window.Open( in_message, list_ );
			}
		}
	}
}

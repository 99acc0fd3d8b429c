/*
 * PlayMaker action that, when the result events include MainEnd, dims the scene and shows a
 * congratulation popup with one OK button. The Android back key is hooked while the popup is open.
 * Both OK and back unhook it and play a sound, and the state finishes when the popup's object
 * becomes inactive.
 */
namespace ellania.Map
{
    using System.Collections.Generic;
	using UnityEngine;

	[HutongGames.PlayMaker.ActionCategoryAttribute("Map")]
	public class MapNoticeMainQuestEndingState : HutongGames.PlayMaker.FsmStateAction
	{
		private MapMain map_main_;

		public MapNoticeMainQuestEndingState(){}
		
		public override void OnEnter()
		{
			map_main_ = Singleton<MapMain>.instance;

			if (!isEnding ()) 
			{
				Finish();
				return;
			}

			map_main_.android_back_key.back += this._back;

			// Tells MapNoticeFadeOutState to fade the overlay back later.
			Singleton<MapMain>. instance.is_notice_fade_active = true;
			Singleton<MapMain>.instance.scene_fade.FadeAlphaTo (Constants.kPopupFadeAlpha);

			this._openWindow ();
		}
		
		public override void OnUpdate()
		{
			// Finishing on the popup's inactive object covers both closing paths, OK and the back
			// key.
			if (!Singleton<MapMain>.instance.map_popup_window_custom.gameObject.activeSelf) 
			{
				Finish();
			}
		}

		/// <summary>メインストーリー全クリア通知ウィンドウを表示.</summary>
		private void _openWindow()
		{
			string l_head_text    = "<color=#ffff66ff>おめでとうございます！</color>";
			string l_message_text = "開放されているメインストーリーを\nすべてクリアしました！\n\n続きは今後のアップデートをお待ちください！";

			var l_list = new List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate> >();
			l_list.Add (new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate> (PopupWindow.ButtonType.OK, this._pushOkCallBack));

			Singleton<MapMain>.instance.map_popup_window_custom.openPopupWindow(MapPopupWindowCustom.WindowType.MainStoryEnding
				, l_head_text, l_message_text, l_list);
		}

		/// <summary>OKボタンのCallBack.</summary>
		private void _pushOkCallBack(tk2dButton in_source)
		{
			map_main_.android_back_key.back -= this._back;
			map_main_.playSe("select");
		}

		/// <summary>端末の戻るキーで呼び出し.</summary>
		private void _back()
		{
			// The OK handler never reads its argument, so null is passed.
			this._pushOkCallBack(null);
			Singleton<MapMain>.instance.map_popup_window_custom.Close();
		}

		private bool isEnding()
		{
			if (Singleton<MapMain>.instance.result_event_data_list != null) 
			{
				foreach (ResultEventData data in Singleton<MapMain>.instance.result_event_data_list) 
				{
					if (data.type == (int)AreaMap.EventType.MainEnd) 
					{
						return true;
					}
				}
			}

			return false;
		}
	}
}

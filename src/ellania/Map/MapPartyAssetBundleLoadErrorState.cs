/*
 * Shows a communication error popup after the party's asset bundles fail to load, and finishes
 * once the popup is hidden. The Android back key is hooked on entry. Both the OK callback and the
 * back-key handler unhook it again. Only the back path plays the cancel sound and closes the popup
 * itself.
 */
namespace ellania.Map {
	/// <summary>
	/// マップパーティのアセットバンドル読み込み失敗.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapPartyAssetBundleLoadErrorState : HutongGames.PlayMaker.FsmStateAction {
		private MapMain map_main_ = null;

		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MapPartyAssetBundleLoadErrorState() {
		}
		
		public override void OnEnter()
		{
			map_main_ = MapMain.instance;
			map_main_.android_back_key.back += _back;

			_openWindow();
		}
		
		public override void OnUpdate()
		{
			if (!GameSystem.instance.popup_window.gameObject.activeSelf) {
				Finish();
			}
		}

		private void _openWindow() 
		{
			string title = "通信エラーが発生しました";
			string message = "電波状況を確認の上、再度お試しください。";
			
			System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> buttons = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			
			buttons.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback));
			
			// This Open overload takes a title, a title colour, the message and the buttons.
			GameSystem.instance.popup_window.Open(title, new UnityEngine.Color(1.0f, 0.8f, 0.45f), message, buttons);
		}
		
		private void _okCallback (tk2dButton in_source)
		{
			map_main_.android_back_key.back -= _back;
			map_main_.playSe("select");
		}

		private void _back()
		{
			// Unhooks directly rather than through _okCallback, so a back press plays "cancel"
			// instead of "select".
			map_main_.android_back_key.back -= _back;
			map_main_.playSe("cancel");
			GameSystem.instance.popup_window.Close();
		}
	}
}

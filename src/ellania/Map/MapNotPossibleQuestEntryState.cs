/*
 * Shows a popup saying the quest cannot be entered because its AP cost is too high, and finishes
 * once the popup is gone. The back key is hooked on entry and unhooked by the OK callback. The
 * back-key path reuses that callback and then closes the popup itself.
 */
namespace ellania.Map {
	/// <summary>
	/// 入室できないクエス時の表示.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")]
	public class MapNotPossibleQuestEntryState : HutongGames.PlayMaker.FsmStateAction {
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MapNotPossibleQuestEntryState() {
		}
		
		public override void OnEnter()
		{
			MapMain.instance.android_back_key.back += _back;
			System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> buttons = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();	
			
			buttons.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _OKCallback));
			string message = "最大APよりも消費APが高いクエストには出撃できません。";
			GameSystem.instance.popup_window.Open(message, buttons);
		}
		
		
		public override void OnUpdate()
		{
			// Finishes whenever the popup is inactive, whether OK or the back key closed it.
			if (!GameSystem.instance.popup_window.gameObject.activeSelf) {
				Finish();
			}
		}

		private void _OKCallback(tk2dButton in_source)
		{
			MapMain.instance.android_back_key.back -= _back;
			MapMain.instance.playSe("select");
		}

		private void _back()
		{
			_OKCallback(null);
			GameSystem.instance.popup_window.Close();
		}
	}
}

/*
 * Shows the final sell confirmation with the totals from the sell information and the current sell
 * type. OK plays a sound and fires "BattlePiece" when battle pieces are being sold and "Card" for
 * every other type. NO or the Android back key fires "No", and the back key handler exists only
 * between entering and leaving this state.
 */
using System.Collections.Generic;

namespace ellania.Sell
{
	
// 売却前の最終確認のState
	[HutongGames.PlayMaker.ActionCategory("Party/Sell")]
	public class SellCheckState : HutongGames.PlayMaker.FsmStateAction
{
	#region FsmStateActionの実装
	public override void OnEnter() {
		SellInfomation sell_infomation = Singleton<SellMain>.instance.sell_list_holder.sell_infomation;
		this.sell_main_ = Singleton<SellMain>.instance;
		this.sell_main_.android_back_key.back += this._androidBackButton;
		
		List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
		list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, this._agreeCallback));
		list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO, this._closeCallback));
		
		this.sell_main_.sell_check_window.open(sell_infomation.sell, sell_infomation.ring, this.sell_main_.sell_type, list);
	}
	
	public override void OnExit() {
		this.sell_main_.android_back_key.back -= this._androidBackButton;
	}
	
	#endregion
	
	private void _agreeCallback(tk2dButton in_source) {
		this.sell_main_.playSe("dicide");

		if (this.sell_main_.sell_type == sellType.BattlePiece) {
			Fsm.Event("BattlePiece");
		} else {
			Fsm.Event("Card");
		}
	}
	
	private void _closeCallback(tk2dButton in_source) {
		this.sell_main_.playSe("cancel");
		Fsm.Event("No");
	}
	
	/// <summary>
	/// アンドロイドの戻るボタンが押された時
	/// </summary>
	private void _androidBackButton() {
		// The back key does not go through the window's buttons, so the window is closed here
		// before reusing the NO path.
		this.sell_main_.sell_check_window.Close();
		this._closeCallback(null);
	}
	#region プライベート
	private SellMain sell_main_;
	#endregion
}

}

/*
 * Idle state of the sell screen. On entry it releases the guard collider, enables the launcher
 * panel and hooks the Android back key, and on exit it reverses all three. When no fade is
 * running, the back key sets the destination to "Branch" and fires "Back".
 */
namespace ellania.Sell
{

/// <summary>
/// Stateで使われる処理の羅列
/// </summary>
[HutongGames.PlayMaker.ActionCategory("Party/Sell")]
public class SellMainState : HutongGames.PlayMaker.FsmStateAction
{
	#region FsmStateActionの実装
	public override void OnEnter() {
		this.sell_main_ = Singleton<SellMain>.instance;
		this.sell_main_.android_back_key.back += this._androidBackButton;
		this.sell_main_.guard_collider.SetActive(false);
		GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
	}

	public override void OnExit() {
		this.sell_main_.android_back_key.back -= this._androidBackButton;
		this.sell_main_.guard_collider.SetActive(true);
		GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
	}
	#endregion

	/// <summary>
	/// アンドロイドの戻るボタンが押された時
	/// </summary>
	private void _androidBackButton() {
		if (!GameSystem.instance.fade.is_fadeing) {
			this.sell_main_.playSe("cancel");
			this.sell_main_.next_scene_name = "Branch";
			this.sell_main_.main_fsm.SendEvent("Back");
		}
	}
	#region プライベート
	private SellMain sell_main_;
	#endregion
}

}

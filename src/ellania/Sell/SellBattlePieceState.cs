/*
 * Sells the battle pieces the player has selected. On entry it sends their ids to the server with
 * the screen guard up. On success it writes the returned gold and ring totals to game data and the
 * header, clears the selection, rebuilds the piece list from the server's list at the same scroll
 * position, and opens the sold popup. The OK button or the Android back key then finishes the
 * state, and the back key handler is attached only once that popup is open.
 */
using System.Collections.Generic;

namespace ellania.Sell
{

// バトルピース売却に使われるState
[HutongGames.PlayMaker.ActionCategory("Party/Sell")]
public class SellBattlePieceState : ellania.State.ConnectionLauncherDesableState
{
	#region FsmStateActionの実装
	public override void OnEnter() {
		this.sell_main_ = Singleton<SellMain>.instance;
		List<long> id_list = new List<long>();
		
		// Collects battlepiece_id from each selected entry in selection order; an empty selection
		// still sends an empty array.
		foreach(BattlePieceCustomData data in this.sell_main_.sell_battlepiece_list) {
			id_list.Add(data.base_.battlepiece_id);
		}
		
		// The guard collider blocks input until the request resolves; both the success and failure
		// paths turn it back off.
		this.sell_main_.guard_collider.SetActive(true);
		this._request(BattlepieceSellRequest.Create(id_list.ToArray()));
	}
	
	public override void OnExit() {
		this.sell_main_.android_back_key.back -= this._androidBackButton;
	}
	#endregion
	
	protected override void _requestSuccess(ServerWebResponse in_response) {
		GameSystem game_system = GameSystem.instance;
		SellMain sell_main = Singleton<SellMain>.instance;
		
		BattlepieceSellResponse response = in_response as BattlepieceSellResponse;
		
		// ゴールドの更新
		game_system.game_data.user_data.gold_num = response.money;
		GameSystem.portal_manager._header_ctrl.SetMoney(game_system.game_data.user_data.gold_num);

		// リングの更新
		game_system.game_data.slot_item_data_.ring_num = response.ring;
		GameSystem.portal_manager._header_ctrl.SetRing(response.ring);
		
		// 売却情報の初期化
		sell_main.resetSellInfomation();
		
		// リストの再構築
		float value = this.sell_main_.battle_piece_list.scroll_area.Value;
		// The scroll value read just above is written back after the rebuild, so the list stays
		// where the player left it.
		this.sell_main_.battle_piece_list.deleteItemList();
		// createBattlePieceList reads this array together with battlepiece_equip_list, so the
		// server's list has to be stored before the rebuild.
		Singleton<SellMain>.instance.battlepiece_data_list = response.battlepiece_list;
		this.sell_main_.createBattlePieceList();
		this.sell_main_.battle_piece_list.scroll_area.Value = value;
		this.sell_main_.card_list_counter.setCardListCounter(this.sell_main_.battle_piece_list.item_list.Count, GameSystem.instance.game_data.user_data.battlepiece_max);

		this.sell_main_.guard_collider.SetActive(false);
		
		// 売却した際のポップアップを表示
		List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
		list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, this._okCallback));
		sell_main.sell_sold_window.open(response.get_money, response.get_ring, list);

		this.sell_main_.android_back_key.back += this._androidBackButton;
	}
	
	protected override void _requestFailure(ServerWebResponse in_response) {
		sell_main_.guard_collider.SetActive(false);
		base._requestFailure(in_response);
	}
	
	// okボタンが押された時
	private void _okCallback(tk2dButton in_source) {
		Singleton<SellMain>.instance.playSe("select");
		this.Finish();
	}

	/// <summary>
	/// アンドロイドの戻るボタンが押された時
	/// </summary>
	private void _androidBackButton() {
		Singleton<SellMain>.instance.sell_sold_window.Close();
		this._okCallback(null);
	}

	#region プライベート
	private SellMain sell_main_;
	#endregion
}

}

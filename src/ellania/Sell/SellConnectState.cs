/*
 * Sells the selected character or ability cards. On entry it sends the ids from the sell
 * information to the server. On success it replaces the game's card list with the server's,
 * updates gold and ring in game data and the header, clears the selection, rebuilds the list for
 * the current sell type and opens the sold popup. Closing that popup with OK or the Android back
 * key finishes the state; battle pieces are sold by SellBattlePieceState instead.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Sell
{
[HutongGames.PlayMaker.ActionCategory("Party/Sell")]
public class SellConnectState : ellania.State.ConnectionLauncherDesableState
{
	#region FsmStateActionの実装
	public override void OnEnter() {
		this.sell_main_ = Singleton<SellMain>.instance;
		SellInfomation sell_infomation = Singleton<SellMain>.instance.sell_list_holder.sell_infomation;
		long[] id_list = sell_infomation.getCharacterIdList();

		this._request(CardSellRequest.Create(id_list));
		this.sell_main_.guard_collider.SetActive(true);
	}
	
	public override void OnExit() {
		this.sell_main_.android_back_key.back -= this._androidBackButton;
	}
	#endregion
	
	protected override void _requestSuccess(ServerWebResponse in_response) {
		GameSystem game_system = GameSystem.instance;
		// The back key is hooked before the popup opens so that it can dismiss it; OnExit unhooks
		// it again.
		this.sell_main_.android_back_key.back += this._androidBackButton;

		CardSellResponse response = in_response as CardSellResponse;
		
		// The server's card list becomes the source for the list rebuilt below.
		game_system.game_data.card_list_ = response.card_list;
		game_system.game_data.user_data.gold_num = response.total_money;
		GameSystem.portal_manager._header_ctrl.SetMoney(game_system.game_data.user_data.gold_num);
		game_system.game_data.slot_item_data_.ring_num = response.total_ring;
		GameSystem.portal_manager._header_ctrl.SetRing(response.total_ring);
		this.sell_main_.sell_list_holder.resetSell();

		this.sell_main_.guard_collider.SetActive(false);
		
		sellType sell_type = this.sell_main_.sell_type;
		this.sell_main_.closeList();
		this.sell_main_.resetSellInfomation();

		// The character rebuild reapplies sort, lock and the other settings before spawning, and
		// each branch sets the counter against its own maximum. A sell type of BattlePiece falls
		// to the default branch and only logs an error.
		switch (sell_type) {
			case sellType.Character :
				this.sell_main_.createCharacterList(game_system.game_data.card_list_);
				this.sell_main_.sell_list_holder.setSort();
				this.sell_main_.sell_list_holder.setLock();
				this.sell_main_.sell_list_holder.setOtherSet();
				this.sell_main_.sell_list_holder.character_list.startSpawn();
				this.sell_main_.card_list_counter.setCardListCounter(this.sell_main_.sell_list_holder.character_list.character_list.Count, GameSystem.instance.game_data.user_data.character_card_max);
				break;
				
			case sellType.Ability :
				this.sell_main_.createAbilityList(game_system.game_data.card_list_);
				this.sell_main_.card_list_counter.setCardListCounter(this.sell_main_.ability_list.item_list.Count, GameSystem.instance.game_data.user_data.ability_card_max);
				break;
				
			default :
				Debug.LogError("***** sellType is unkown *****");
				break;
		}

		// 売却した際のポップアップを表示
		List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
		list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, this._okCallback));
		this.sell_main_.sell_sold_window.open(response.get_money, response.get_ring, list);
	}

	protected override void _requestFailure(ServerWebResponse in_response) {
		// The guard raised in OnEnter is released on this path as well as on success.
		this.sell_main_.guard_collider.SetActive(false);
		base._requestFailure(in_response);
	}
	
	// okボタンが押された時
	private void _okCallback(tk2dButton in_source) {
		this.sell_main_.playSe("select");
		this.Finish();
	}

	/// <summary>
	/// アンドロイドの戻るボタンが押された時
	/// </summary>
	private void _androidBackButton() {
		sell_main_.sell_sold_window.Close();
		this._okCallback(null);
	}
	#region プライベート
	private SellMain sell_main_;
	#endregion
}

}

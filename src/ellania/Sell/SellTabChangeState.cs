/*
 * Builds the list for the sell type that the last tab change committed. It updates the tabs, tears
 * down every list and clears the selection, then creates and animates the list for the current
 * type. The character list restores the saved selection and scroll once, and battle pieces fire
 * "Piece" when no data has been fetched yet.
 */
using UnityEngine;

namespace ellania.Sell
{
// 売却画面の売却タイプ変更時に使用
[HutongGames.PlayMaker.ActionCategory("Party/Sell")]
public class SellTabChangeState : HutongGames.PlayMaker.FsmStateAction
{
	#region FsmStateActionの実装
	public override void OnEnter() {
		SellMain sell_main = Singleton<SellMain>.instance;
		sellType sell_type = sell_main.sell_type;
		GameData model = GameSystem.instance.game_data;
		
		sell_main.sell_tab_collisiton.changeSellType(sell_type);
		sell_main.closeList();
		sell_main.resetSellInfomation();

		// With no cards at all, the state finishes before building anything, which also skips the
		// guard release and the counter placement below.
		if(model.card_list_.Length <= 0) {
			this.Finish();
			return;
		}

		switch (sell_type) {
			case sellType.Character :
				sell_main.createCharacterList(model.card_list_);

				// 遷移時に情報を格納しているかチェック
				SellReturnData sell_return_data = GameSystem.scene_manager.getParameter() as SellReturnData;
				// The restore runs only while return_flg is set, and clearing the flag keeps later
				// tab changes from restoring again.
				if (sell_return_data != null && sell_main.return_flg) {
					sell_main.sell_list_holder.setReturnData(sell_return_data.material_instance_id_list);
					sell_main.sell_list_holder.character_list.scroll_area.Value = sell_return_data.scroll_value;
					sell_main.return_flg = false;
				}

				// Saved selections are applied before the sort, lock and spawn steps run.
				sell_main.sell_list_holder.setSort();
				sell_main.sell_list_holder.setLock();
				sell_main.sell_list_holder.setOtherSet();
				sell_main.sell_list_holder.character_list.startSpawn();
				sell_main.card_list_counter.setCardListCounter(sell_main.sell_list_holder.character_list.character_list.Count, GameSystem.instance.game_data.user_data.character_card_max);
				sell_main.sell_list_holder.playAnim();
				break;
				
			case sellType.Ability :
				sell_main.createAbilityList(model.card_list_);
				sell_main.card_list_counter.setCardListCounter(sell_main.ability_list.item_list.Count, GameSystem.instance.game_data.user_data.ability_card_max);
				sell_main.ability_list.anim.play();
				break;
				
			case sellType.BattlePiece :
				// バトルピースは分岐する
				// すでにロードしているか、していないで切り替わる
				if (sell_main.battlepiece_data_list == null) {
					// A null data list means nothing has been fetched yet, so "Piece" is fired;
					// otherwise the cached data is rebuilt without a request.
					this.Fsm.Event("Piece");
				} else {
					sell_main.createBattlePieceList();
					sell_main.card_list_counter.setCardListCounter(sell_main.battle_piece_list.item_list.Count, GameSystem.instance.game_data.user_data.battlepiece_max);
					sell_main.battle_piece_list.anim.play();
				}
				break;
				
			default :
				Debug.LogError("***** sellType is unkown *****");
				break;
		}
		
		sell_main.guard_collider.SetActive(false);
		sell_main.card_list_counter.setCardListCounterPosition(ellania.CardList.CardListCounter.CardListCounterPoint.kIn);
		this.Finish();
	}
	#endregion
}

}

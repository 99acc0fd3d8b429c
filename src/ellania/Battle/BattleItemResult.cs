/*
 * Fills the item reward list from the battle result and shows the gold earned. Raid battles use
 * the raid response and other battles the quest response. Character-type drop cards, battle pieces
 * and prizes are each wrapped as prize entries, in that order. Taps go to push until the list
 * reports it is fully shown, after which the tap handler switches to the base OnDown and OnClick.
 */
using UnityEngine;

namespace ellania.Battle
{
	public class BattleItemResult : BattleResultBase
	{
		[SerializeField]
		private BattleResultItemList item_list_ = null;
		[SerializeField]
		private TextMesh glen_text_ = null;

		private tk2dUIItem ui_item_ = null;

		private void Awake()
		{
			ui_item_ = gameObject.GetComponent<tk2dUIItem>();
			ui_item_.OnDown += push;

			if (BattleScene.instance.rule_data.raid_) {
				setRaidItem();
			} else {
				setItem();
			}
		}

		/// <summary>
		/// Wraps a type, id and count into a PrizeData and attaches the card data, which is null
		/// for anything that is not a card.
		/// </summary>
		private BattleResultPrizeData _createPrizeData(int in_type, int in_id, int in_num, CardData in_card_data){
			BattleResultPrizeData prize_data = new BattleResultPrizeData();
			PrizeData data = new PrizeData();
			data.type = in_type;
			data.id = in_id;
			data.num = in_num;
			prize_data.prize_data_ = data;
			prize_data.card_data_ = in_card_data;
			return prize_data;
		}
		private void setGlenText( int in_num) {
			if( glen_text_ != null ) {
				glen_text_.text = in_num.ToString();
			}
		}
		private void setItem()
		{
			QuestResultResponse param = BattleScene.instance.battle_result.response_data;

			setGlenText( param.add_gold );

			System.Collections.Generic.List<BattleResultPrizeData> prize_data_list = new System.Collections.Generic.List<BattleResultPrizeData>();
			// Only character cards become entries here, with count 0; cards of any other type are
			// skipped.
			foreach(CardData card_data in param.drop_card_list)
			{
				//データの中にカード、バトルピース、アイテムが混在して入ってきてて、想定外
				if(card_data.card_type == CardData.CardType.Character){
					prize_data_list.Add( _createPrizeData(GameDef.PRIZE_TYPE_CHARACTER, card_data.base_id, 0, card_data));
				}
			}

			foreach(BattlepieceData battle_piece_data in param.drop_battlepiece_list){
				// Battle pieces carry no card data and get count 0; only prize entries keep their
				// own count.
				prize_data_list.Add( _createPrizeData(GameDef.PRIZE_TYPE_BATTLEPIECE, battle_piece_data.base_id, 0, null));
			}
            
			foreach(PrizeData prize_data in param.drop_prize_list)
			{
				//暫定的にprize_dataに全部入るようにしています。
				prize_data_list.Add( _createPrizeData(prize_data.type, prize_data.id, prize_data.num, null));
			}
			
			item_list_.createList(prize_data_list.ToArray());
			item_list_.setUnknown();
			item_list_.startEnableEvent(() => {push();});
		}
		/// <summary>
		/// Does the same as setItem, but reads the raid response's gold and drop lists.
		/// </summary>
		private void setRaidItem()
		{
			RaidResultResponse param = BattleScene.instance.battle_result.raid_response_data;

			setGlenText( param.add_gold );
			
			System.Collections.Generic.List<BattleResultPrizeData> prize_data_list = new System.Collections.Generic.List<BattleResultPrizeData>();
			foreach(CardData card_data in param.drop_card_list)
			{
				//データの中にカード、バトルピース、アイテムが混在して入ってきてて、想定外
				if(card_data.card_type == CardData.CardType.Character){
					prize_data_list.Add( _createPrizeData(GameDef.PRIZE_TYPE_CHARACTER, card_data.base_id, 0, card_data));
				}
			}
			
			foreach(BattlepieceData battle_piece_data in param.drop_battlepiece_list){
				prize_data_list.Add( _createPrizeData(GameDef.PRIZE_TYPE_BATTLEPIECE, battle_piece_data.base_id, 0, null));
			}
			
			foreach(PrizeData prize_data in param.drop_prize_list)
			{
				//暫定的にprize_dataに全部入るようにしています。
				prize_data_list.Add( _createPrizeData(prize_data.type, prize_data.id, prize_data.num, null));
			}
			
			item_list_.createList(prize_data_list.ToArray());
			item_list_.setUnknown();
			item_list_.startEnableEvent(() => {push();});
		}

		/// <summary>
		/// The return value of forcedEnable decides the switch. While it is false, push stays
		/// attached, so a later tap or the enable event tries again.
		/// </summary>
		private void push()
		{
			if(item_list_.forcedEnable())
			{
				ui_item_.OnDown -= push;
				ui_item_.OnDown += OnDown;
				ui_item_.OnClick += OnClick;
			}
		}
	}
}

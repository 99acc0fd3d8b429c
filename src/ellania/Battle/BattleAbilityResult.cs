/*
 * Builds the ability reward list from the quest result, keeping only dropped cards of ability
 * type. The first tap, or the list's own enable event, forces the list to show fully. It then
 * replaces this tap handler with the base class OnDown and OnClick.
 */
using UnityEngine;

namespace ellania.Battle
{
	public class BattleAbilityResult : BattleResultBase
	{
		[SerializeField]
		private BattleResultAbilityList item_list_ = null;

		private tk2dUIItem ui_item_ = null;

		private void Awake()
		{
			ui_item_ = gameObject.GetComponent<tk2dUIItem>();
			ui_item_.OnDown += _push;

			QuestResultResponse param = BattleScene.instance.battle_result.response_data;
			
			System.Collections.Generic.List<CardData> type_card_list = new System.Collections.Generic.List<CardData>();
			foreach(CardData card_data in param.drop_card_list)
			{
				if(card_data.card_type == CardData.CardType.Ability)
				{
					type_card_list.Add(card_data);
				}
			}

			item_list_.createList(type_card_list.ToArray());
			item_list_.startEnableEvent(() => { _push(); });
		}

		private void _push()
		{
			// The temporary handler is removed before the base handlers are attached, so later
			// taps reach only OnDown and OnClick.
			ui_item_.OnDown -= _push;
			item_list_.forcedEnable();

			ui_item_.OnDown += OnDown;
			ui_item_.OnClick += OnClick;
		}
	}
}

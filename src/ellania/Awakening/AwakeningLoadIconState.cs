/*
 * Prepares the character list on entry and finishes at once. Icons are built, sorted and spawned
 * from the user's cards when the list is empty. The card counter shows the list size against the
 * user's card limit, and the awakening button starts disabled.
 */
using UnityEngine;

namespace ellania.Awakening {
	[HutongGames.PlayMaker.ActionCategory("Party/Awakening")]
	public class AwakeningLoadIconState : HutongGames.PlayMaker.FsmStateAction {
		private AwakeningMain awakening_main_;

		public override void OnEnter()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);//BUGエラー回避

			awakening_main_ = Singleton<AwakeningMain>.instance;
			AwakeningListHolder list_holder = awakening_main_.awakening_list_holder;

			// アイコンを生成していないのならアイコンを作成する - bug戻るボタン戻るの時の処理が非常に遅く、この処理は戻る時は実行していない
			if(list_holder.character_list.character_list.Count <= 0) {
				// A list that is already filled is reused as is, so coming back to this state does
				// not rebuild or re-sort it.
				list_holder.character_list.createCharacterList(GameSystem.instance.game_data.card_list_);
				list_holder.setSort();
				list_holder.character_list.startSpawn();

			}else {}

			awakening_main_.card_list_counter.setCardListCounter(
				list_holder.character_list.character_list.Count,
				GameSystem.instance.game_data.user_data.character_card_max
			);

			// 進化できないキャラクターにスクロールしても触れないように
			list_holder.noTouchEvolveCharacter();
			awakening_main_.awakening_button_ctl.noAwakeningMode();

			base.Finish();
		}
	}
}

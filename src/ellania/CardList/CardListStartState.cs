/*
 * Builds and animates the card list on entry, first restoring a saved scroll position when the
 * scene parameter is CardListData, then finishes at once.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.CardList
{
	[ActionCategory("Party")]
	public class CardListStartState : FsmStateAction {
		public override void OnEnter()
		{
			var holder = Singleton<CardListMain>.instance.card_list_holder;

			// PauseStateで設定されたスクロール情報があれば、反映させておく
			var data = GameSystem.scene_manager.getParameter() as CardListData;
			if (data != null)
			{
				holder.character_list.start_scroll_value = data.scroll_value_;
			}

			holder.createList();
			holder.playAnim();
			Singleton<CardListMain>.instance.info_slide.play();

			this.Finish();
		}
	}
}

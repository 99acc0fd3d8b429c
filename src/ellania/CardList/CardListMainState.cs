/*
 * PlayMaker state for the idle card list: on entry it turns on back-key handling and the launcher
 * panel and hides the input guard, and on exit it reverses each of these.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.CardList
{
	[ActionCategory("Party")]
	public class CardListMainState : FsmStateAction {
		
		public override void OnEnter()
		{
			Singleton<CardListMain>.instance.card_list_holder.registAndroidBackKeyEvent();
			Singleton<CardListMain>.instance.guard_collider.SetActive(false);
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
		}

		public override void OnExit()
		{
			// Skipped when the singleton is null, so in that case only the launcher panel is
			// disabled.
			if (Singleton<CardListMain>.instance != null)
			{
				Singleton<CardListMain>.instance.card_list_holder.unregistAndroidBackKeyEvent();
				Singleton<CardListMain>.instance.guard_collider.SetActive(true);
			}
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
		}
	}
}

/*
 * Asks in a Yes/No popup whether to use an item to raise the sortie count. Yes plays a sound and
 * finishes the action so the FSM moves on. No, or the Android back key, sends "Back" to the main
 * FSM. Leaving the state by either path unhooks the back key and turns the party map's button
 * events back on.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Boss
{
	[HutongGames.PlayMaker.ActionCategory("Boss")]
	public class BossInfoItemState : ellania.State.ConnectionBaseState
	{
		public override void OnEnter()
		{
			Singleton<BossInfoMain>.instance.android_back_key.back += _pushBack;

			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> buttons =
				new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			buttons.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.NO, PopupCallbackNo));
			buttons.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.YES, PopupCallbackYes));

			Singleton<BossInfoMain>.instance.item_popup.Open("このアイテムを使って出撃可能数を増やしますか？", "挑戦状", buttons);
		}

		public override void OnExit()
		{
			if(Singleton<BossInfoMain>.instance != null)
			{
				Singleton<BossInfoMain>.instance.android_back_key.back -= _pushBack;
				Singleton<BossInfoMain>.instance.party_menu.map_party.setButtonEvent(true, true);
			}
		}

		private void _pushBack()
		{
			// The press is ignored while is_launcher_push is set; otherwise the handler unhooks
			// itself first, so a repeated press cannot send "Back" twice.
			if(!Singleton<BossInfoMain>.instance.is_launcher_push)
			{
				Singleton<BossInfoMain>.instance.android_back_key.back -= _pushBack;
				Singleton<BossInfoMain>.instance.playSe("cancel");
				Singleton<BossInfoMain>.instance.main_fsm.SendEvent("Back");
				Singleton<BossInfoMain>.instance.item_popup.Close();
			}
		}

		private void PopupCallbackNo(tk2dButton source)
		{
			// No sends "Back" without calling Finish, so the exit comes from the FSM transition;
			// OnExit still runs and restores the button events.
			Singleton<BossInfoMain>.instance.playSe("cancel");
			Singleton<BossInfoMain>.instance.main_fsm.SendEvent("Back");
		}

		private void PopupCallbackYes(tk2dButton source)
		{
			Singleton<BossInfoMain>.instance.playSe("select");
			Finish();
		}
	}
}

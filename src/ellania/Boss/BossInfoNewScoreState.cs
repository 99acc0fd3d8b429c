/*
 * Shows the result popup for a new boss score, using the cached score and the player's own ranking
 * entry. Next to it, it displays the boss character taken from the current battle data. Either the
 * OK button or the Android back key closes the boss view and finishes the action.
 */
using UnityEngine;
using System.Collections.Generic;
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Boss
{
	[HutongGames.PlayMaker.ActionCategory("Boss")]
	public class BossInfoNewScoreState : ellania.State.ConnectionBaseState
	{
		public override void OnEnter()
		{
			Singleton<BossInfoMain>.instance.android_back_key.back += _pushBack;

			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> buttons =
				new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			buttons.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, PopupCallbackOK));

			BossSystemCacheData data = GameSystem.instance.game_data.boss_cache_data_;
			Singleton<BossInfoMain>.instance.result_popup.Open(
				data.score,
				Singleton<BossInfoMain>.instance.getMyRankingData(),
				string.Empty,
				buttons);

			Singleton<BossInfoMain>.instance.info_boss.setCharacter(Singleton<BossInfoMain>.instance.battle_data.boss_character_id);
			Singleton<BossInfoMain>.instance.info_boss.open();
		}

		public override void OnExit()
		{
			if(Singleton<BossInfoMain>.instance != null)
			{
				Singleton<BossInfoMain>.instance.android_back_key.back -= _pushBack;
			}
		}

		private void _pushBack()
		{
			// The back-key path unhooks itself first so it cannot fire twice, and it closes
			// result_popup itself before finishing.
			if(!Singleton<BossInfoMain>.instance.is_launcher_push)
			{
				Singleton<BossInfoMain>.instance.android_back_key.back -= _pushBack;
				Singleton<BossInfoMain>.instance.info_boss.close();
				Singleton<BossInfoMain>.instance.result_popup.Close();
				Singleton<BossInfoMain>.instance.playSe("select");
				Finish();
			}
		}

		/// <summary>
		/// The OK handler closes only the boss view and does not call Close on the result popup.
		/// </summary>
		private void PopupCallbackOK(tk2dButton source)
		{
			Singleton<BossInfoMain>.instance.info_boss.close();
			Singleton<BossInfoMain>.instance.playSe("select");
			Finish();
		}
	}
}

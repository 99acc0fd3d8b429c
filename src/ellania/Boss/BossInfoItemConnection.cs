/*
 * Asks the server to recover the boss sortie count and shows the returned value in an OK popup.
 * The action finishes when the player closes it with OK or the Android back key. On success, a
 * positive value is written into the user's time_recover entry at index 2 and its timer is reset.
 * Two specific failure codes raise an "ExceptionResult" FSM event instead of the default failure
 * handling.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;
using ellania;
using ellania.State;

namespace ellania.Boss
{
	[HutongGames.PlayMaker.ActionCategory("Boss")]
	public class BossInfoItemConnection : ConnectionBaseState
	{
		public override void OnEnter()
		{
			// The flag is cleared before the request goes out, so it is false whichever way the
			// request ends.
			GameSystem.instance.game_data.boss_cache_data_.battle = false;

			_request(UserRecoverTpRequest.Create());
		}

		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			UserRecoverTpResponse response = in_response as UserRecoverTpResponse;

			// The back key is hooked only once the response arrives, so pressing it while the
			// request is pending does nothing in this state.
			Singleton<BossInfoMain>.instance.android_back_key.back += _pushBack;
			
			UserData user_data = GameSystem.instance.game_data.user_data;
			// A zero or negative value leaves the stored count and timer untouched, but the popup
			// still reports it.
			if(response.val > 0)
			{
				user_data.time_recover[2].val = response.val;
				user_data.time_recover[2].time_recover_sec = 0;
			}

			string text = "出撃可能回数が"+response.val+"になりました！";
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> buttons =
				new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			buttons.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, PopupCallbackOK));

			GameSystem.instance.popup_window.Open(text, buttons);
		}

		protected override void _requestFailure(ServerWebResponse in_response) 
		{
			if(in_response.res_code == 110 ||
				in_response.res_code == 123)
			{
				Fsm.Event("ExceptionResult");
			}
			else
			{
				base._requestFailure(in_response);
			}
		}

		public override void OnExit()
		{
			// The null check covers exits where the BossInfoMain singleton no longer exists.
			if(Singleton<BossInfoMain>.instance != null)
			{
				Singleton<BossInfoMain>.instance.android_back_key.back -= _pushBack;
			}
		}
		
		private void _pushBack()
		{
			if(!Singleton<BossInfoMain>.instance.is_launcher_push)
			{
				Singleton<BossInfoMain>.instance.android_back_key.back -= _pushBack;
				GameSystem.instance.popup_window.Close();
				Singleton<BossInfoMain>.instance.playSe("select");
				Finish();
			}
		}

		private void PopupCallbackOK(tk2dButton source)
		{
			Singleton<BossInfoMain>.instance.playSe("select");
			Finish();
		}
	}
}

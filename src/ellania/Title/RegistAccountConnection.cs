/*
 * Registers a server account once per device. If PlayerPrefs already holds an AccountID, the state
 * finishes at once; otherwise it sends a registration request with the device UUID. On success the
 * returned ID is saved to PlayerPrefs, passed to ServerComm and reported as an analytics event
 * before the state finishes.
 */
using UnityEngine;

namespace ellania.Title
{
	[HutongGames.PlayMaker.ActionCategory("Title")]
	public class RegistAccountConnection : ellania.State.ConnectionBaseState 
	{
	
		public override void OnEnter()
		{
			Debug.Log("RegistAccountConnection");

			//端末にアカウントがあるか
			if (PlayerPrefs.HasKey("AccountID") == true)
			{
				Debug.Log("already has AccountID");
				Finish();
				return;
			}

			int is_use = 0;
			is_use = 2;
			_request(RegistAccountRequest.Create(ServerComm.GetUUID(), is_use));
		}

		protected override void _requestSuccess(ServerWebResponse in_response)
		{
			Debug.Log("_requestSuccess");

			RegistAccountResponse response = in_response as RegistAccountResponse;
			PlayerPrefs.SetString("AccountID",response.account_id);
			// Saving immediately keeps the ID even if the app exits right after, so the next
			// launch takes the early-finish path.
			PlayerPrefs.Save();
			ServerComm.SetAccountID(response.account_id);
			MetapsAnalyticsScript.TrackEvent("RequestAccount","Clear");

			//ゲームを続行する
			Finish();
		}
	}
}

/*
 * Loads the texture of either the card before awakening or the card after it, chosen by
 * before_after_, and finishes the PlayMaker state once the asset bundle manager reports it is
 * done. OnEnter picks the base id and calls card_object.load, passing loadTexture and _loadFaild
 * as the callbacks. On failure a popup with a retry button opens, and its handler runs the same
 * load again. OnUpdate polls until loading is done, then shows the card, closes the popup if it is
 * open and calls Finish.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.AwakeningProduction
{
	[HutongGames.PlayMaker.ActionCategory("Party/AwakeningProduction")]
	public class CardLoadState : FsmStateAction 
	{
		public bool	before_after_;		//!< true : before false : after

		/// <summary>
		/// 初期化
		/// </summary>
		public override void OnEnter ()
		{
			var awakening_production_main = AwakeningProductionMain.instance;
			int base_id = -1;
			if(before_after_)
			{
				// The before card is hidden while it loads, and OnUpdate turns it back on when
				// loading ends.
				awakening_production_main.enableCard (false);
				base_id = awakening_production_main.production_data.before_card_data.base_id;
			}
			else
			{
				base_id = awakening_production_main.production_data.after_card_data.base_id;
			}
			awakening_production_main.card_object.load (base_id, awakening_production_main.card_object.loadTexture, _loadFaild);
		}

		/// <summary>
		/// ダウンロードが終わるまでループ
		/// </summary>
		public override void OnUpdate ()
		{
			// This check runs every frame whether or not the retry popup is showing, so an open
			// popup is closed before Finish.
			if(AssetBundleManager.IsDone)
			{
				AwakeningProductionMain.instance.enableCard (true);
				if(GameSystem.instance.popup_window.gameObject.activeSelf)
				{
					GameSystem.instance.popup_window.Close();
				}
				Finish();
			}
		}

		private void _loadOk()
		{
			Debug.Log ("OK");
		}

		/// <summary>
		/// ネットワークロード失敗
		/// </summary>
		private void _loadFaild()
		{
			Debug.Log ("FAIL");
			var menu = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			menu.Add(new System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.RETRY, PopupCallback));
			GameSystem.instance.popup_window.Open("通信エラーが発生しました。", menu);
		}

		/// <summary>
		/// ダウンロード失敗の際 再びリクエストを送る
		/// </summary>
		/// <param name="source">Source.</param>
		private void PopupCallback (tk2dButton source)
		{
			// This repeats OnEnter's load with the same card choice and the same failure handler,
			// so each further failure opens the popup again.
			var awakening_production_main = AwakeningProductionMain.instance;
			int base_id = -1;
			if(before_after_)
			{
				awakening_production_main.enableCard (false);
				base_id = awakening_production_main.production_data.before_card_data.base_id;
			}
			else
			{
				base_id = awakening_production_main.production_data.after_card_data.base_id;
			}
			awakening_production_main.card_object.load (base_id, awakening_production_main.card_object.loadTexture, _loadFaild);
		}
	}
}

/*
 * Downloads a fixed list of scene asset bundles one after another behind a locked long-loading
 * screen. It then stores the client data version in PlayerPrefs and moves to Home through the
 * tutorial controller. Each scene load is a coroutine that requests the bundle and polls the
 * shared load_response_ field, which the success and failure callbacks set. A failure opens a
 * popup whose OK button resets the field, so the next poll sends a new request.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using HutongGames.PlayMaker;

using Ionic.Zlib;

using ellania.Adventure;
using ellania.Tutorial;

namespace ellania.Download
{
	public class DownloadMain : SceneMain<DownloadMain>
	{
		/// <summary>
		/// Shared by every scene load and its callbacks; loads must run one at a time because they
		/// share it.
		/// </summary>
		private DownloadMain.LoadResponse load_response_ = DownloadMain.LoadResponse.None;

		private enum LoadResponse
		{
			None = -1,
			Connecting,
			Success = 200,
			Error = 400
		}

		private void Start()
		{
			base.StartCoroutine(this._loadAll());
		}

		private IEnumerator _loadAll()
		{
			List<string> l_load_list = new List<string>
			{
				"Adventure",
				"Awakening",
				"Battle",
				"Branch",
				"CardList",
				"Friend_main",
				"Gasha",
				"Menu",
				"Movie",
				"NormalGashaDirection",
				"Present",
				"Sell",
				"Setting",
				"Shop",
				"Slot",
				"Home",
				"Training",
				"TrainingProduction",
				"TutorialInputName"
			};
			GameSystem.instance.loading.StartLongDownLoading(l_load_list.Count - 1);
			GameSystem.instance.loading.lockEnable(true);
			foreach (string l_name in l_load_list)
			{
				yield return GameSystem.instance.StartCoroutine(this._load(l_name));
			}
			GameSystem.instance.loading.lockEnable(false);

			GameSystem.instance.loading.EndLoading();
			// The version is written only after every scene has loaded, so an interrupted run
			// leaves the previous value in place.
			PlayerPrefs.SetString("APP_VERSION", NetworkContext.clDataVer);
			PlayerPrefs.Save();
			TutorialController.setScene("Home", null);
			yield return 0;
			yield break;
		}

		private IEnumerator _load()
		{
			yield return new WaitForSeconds(0.01f);
			GameSystem.instance.loading.addLoadCounter();
			yield break;
		}

		private IEnumerator _load(string in_name)
		{
			Dictionary<string, object> l_args = new Dictionary<string, object>();
			string l_url = "Assets/Scenes/" + in_name + ".unity";
			l_args.Add("scene", l_url);
			// Reset before the loop so a previous scene's Success cannot end this loop before a
			// request is made.
			this.load_response_ = DownloadMain.LoadResponse.None;
			do
			{
				// A request is sent only from None, so nothing new is requested while Connecting
				// or after an Error until the popup's OK button resets the state.
				if (this.load_response_ == DownloadMain.LoadResponse.None)
				{
					AssetBundleManager.Load("scene", l_args, new Action(this._loadSuccess), new Action(this._loadFailure));
					this.load_response_ = DownloadMain.LoadResponse.Connecting;
				}
				if (Input.GetMouseButtonDown(0))
				{
					GameSystem.instance.loading.SetTipsMessage(0);
				}
				yield return null;
			}
			while (this.load_response_ != DownloadMain.LoadResponse.Success);
			// The scene's bundle and unused assets are released before the load counter advances
			// and the next scene is requested.
			AssetBundleManager.UnloadTargetName(l_url);
			Resources.UnloadUnusedAssets();
			GameSystem.instance.loading.addLoadCounter();
			yield break;
		}

		private void _loadSuccess()
		{
			this.load_response_ = DownloadMain.LoadResponse.Success;
		}

		private void _loadFailure()
		{
			this.load_response_ = DownloadMain.LoadResponse.Error;
			List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> list = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
			list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, this._pushPopup));
			GameSystem.instance.popup_window.Open("データのダウンロードができませんでした。\n電波状況をご確認ください。", list);
		}

		private void _pushPopup(tk2dButton in_source)
		{
			// Returning to None makes the waiting loop send a fresh Load on its next frame, after
			// the pending work is aborted.
			this.load_response_ = DownloadMain.LoadResponse.None;
			AssetBundleManager.Abort();
		}
	}
}

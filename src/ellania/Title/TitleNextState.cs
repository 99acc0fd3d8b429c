/*
 * Stops the BGM and picks the next scene by data version. If the stored APP_VERSION differs from
 * NetworkContext.clDataVer, the Download scene loads; otherwise Home loads. A missing key counts
 * as "0.0.0", so a fresh install goes to Download unless that is the current version.
 */
using UnityEngine;

namespace ellania.Title
{
	[HutongGames.PlayMaker.ActionCategory("Title")]
	public class TitleNextState : HutongGames.PlayMaker.FsmStateAction
	{
		public override void OnEnter()
		{	
			TitleMain.instance.stopBgm();

			//アプリバージョンでチェック
			string db_version = "0.0.0";
			
			if (PlayerPrefs.HasKey("APP_VERSION") == true)
			{
				db_version = PlayerPrefs.GetString("APP_VERSION");
			}

			if (db_version !=  NetworkContext.clDataVer)
			{
				//ダウンロードDB Version
				GameSystem.scene_manager.setScene("Download",null);
			}
			else
			{
				//ホームDB Version
				Tutorial.TutorialController.setScene("Home",null);
			}
		}
	}
}

/*
 * A PlayMaker state action for the apuri screen. Entering opens the apuri controller, shows the
 * tap collider and routes the Android back key here. Exiting removes that handler and undoes both.
 */
using UnityEngine;

namespace ellania.Tournament.Setting
{
	[HutongGames.PlayMaker.ActionCategory("Tournament.Setting")]
	public class ApuriState : HutongGames.PlayMaker.FsmStateAction 
	{
		
		// 各ステートですべきこと
		public override void OnEnter()
		{
			Singleton<SettingMain>.instance.apuri_controller.open();
			Singleton<SettingMain>.instance.tap_collider.SetActive(true);
			Singleton<SettingMain>.instance.android_back_key.back += _pushAndroidBack;
		}
		
		public override void OnExit()
		{
			Singleton<SettingMain>.instance.android_back_key.back -= _pushAndroidBack;
			Singleton<SettingMain>.instance.apuri_controller.close();
			Singleton<SettingMain>.instance.tap_collider.SetActive(false);
		}
		/// 各画面毎のアンドロイドのバックキー
		private void _pushAndroidBack()
		{
			// A back press plays the select sound and then finishes this action.
			Singleton<SettingMain>.instance.playSe("select");
			Finish();
		}
	}
}

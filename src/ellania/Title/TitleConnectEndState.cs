/*
 * Fades the title screen in over half a second, then applies the saved audio volumes and starts
 * the title BGM if nothing is already playing. Leaving the state starts the title point movement.
 */
using UnityEngine;

namespace ellania.Title
{
	[HutongGames.PlayMaker.ActionCategory("Title")]
	public class TitleConnectEndState : HutongGames.PlayMaker.FsmStateAction
	{
		private GameSystem game_system_ = null;

		public override void OnEnter()
		{
			game_system_ = GameSystem.instance;
			FadeQuad fade_quad = TitleMain.instance.fade_quad;
			// fade_quad is the same object as TitleMain.instance.fade_quad, so this sets the
			// duration used by the FadeAlphaTo call below.
			fade_quad.fade_time = 0.5f;
			TitleMain.instance.fade_quad.FadeAlphaTo(0.0f);
		}

		public override void OnUpdate()
		{
			if (TitleMain.instance.fade_quad.is_fadeing == false)
			{
				audioSetting();

				//bgmが再生中でなければ再生する
				if (game_system_.audio_system.IsPlayingBgm() == false)
				{
					TitleMain.instance.playBgm("bgm_title");
				}
				Finish();
			}
		}

		public override void OnExit()
		{
			TitleMain.instance.playPointMove();
		}

		/// <summary>
		/// With TutorialID 0, including a missing key, the defaults are only written to PlayerPrefs
		/// and not applied to the audio system. Otherwise the stored integers are divided by 10, so
		/// 6 becomes 0.6. The "valume_bgm" key must stay spelled as it is to match the write above.
		/// </summary>
		private void audioSetting()
		{
			//初回起動時はSE、VOICE:10,BGM:6
			if (PlayerPrefs.GetInt("TutorialID") == 0)
			{
				PlayerPrefs.SetInt("valume_bgm",6);
				PlayerPrefs.SetInt("volume_se",10);
				PlayerPrefs.SetInt("volume_voice",10);
				PlayerPrefs.Save();
			}
			else
			{
				game_system_.audio_system.bgm_volume = PlayerPrefs.GetInt("valume_bgm") / 10.0f;
				game_system_.audio_system.se_volume = PlayerPrefs.GetInt("volume_se") / 10.0f;
				game_system_.audio_system.voice_volume =  PlayerPrefs.GetInt("volume_voice") / 10.0f;
			}
		}
	}
}

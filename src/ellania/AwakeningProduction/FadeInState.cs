/*
 * Starts a two-second white fade in, turns on light_line_effect_ and plays the jingle, then polls
 * the fade each frame and finishes once is_fadeing clears. OnExit turns the line effect off again,
 * so it is visible only while this state runs.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.AwakeningProduction
{
	/// <summary>
	/// 白フェードイン
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Party/AwakeningProduction")]
	public class FadeInState : FsmStateAction
	{
		private FadeQuad fade_;

		/// <summary>
		/// 初期化
		/// </summary>
		public override void OnEnter ()
		{
			// fade_ is cached because IsEnd polls it every frame.
			fade_ = AwakeningProductionMain.instance.white_fade_;
			fade_.Fadein (2.0f);
			AwakeningProductionMain.instance.light_line_effect_.SetActive (true);
			AwakeningProductionMain.instance.playSe("jingle_arousal");
		}

		/// <summary>
		/// フェードインが完了するまでループ
		/// </summary>
		public override void OnUpdate ()
		{
			if(IsEnd()) 
			{
				Finish();
			}
		}

		/// <summary>
		/// フェードインご
		/// </summary>
		public override void OnExit ()
		{
			AwakeningProductionMain.instance.light_line_effect_.SetActive (false);
		}

		/// <summary>
		/// フェードイン
		/// </summary>
		private bool IsEnd()
		{
			if(fade_.is_fadeing)
			{
				return false;
			}
			return true;
		}
	}
}

/*
 * Holds the state for one second. OnEnter resets time_, and OnUpdate adds each frame's
 * Time.deltaTime and calls Finish once the total reaches 1.0.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.AwakeningProduction
{
	[HutongGames.PlayMaker.ActionCategory("Party/AwakeningProduction")]
	public class CardWaitState : FsmStateAction
	{

		private float time_;

		//-----------------------------------------------
		//! 入場時に呼ばれます。
		//-----------------------------------------------
		public override void OnEnter ()
		{
			time_ = 0.0f;
		}

		//-----------------------------------------------
		//! 毎フレーム呼ばれます。
		//-----------------------------------------------
		public override void OnUpdate ()
		{
			time_ += Time.deltaTime;
			if( IsEnd() )
			{
				Finish();
			}
		}
		//-----------------------------------------------
		//! 終了判定
		//-----------------------------------------------
		private bool IsEnd()
		{
			// The test uses <, so a total of exactly 1.0 ends the wait. At 60 fps this takes about
			// 60 frames.
			if (time_ < 1.0f)
			{
				return false;
			}
			return true;
		}
	}
}

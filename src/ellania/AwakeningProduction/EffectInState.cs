/*
 * Turns on light_effect_ on entry and finishes after 2.7 seconds of summed frame time. The effect
 * stays on when this state ends, and FadeOutState's OnExit switches it off.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.AwakeningProduction
{
	/// <summary>
	/// エフェクトの表示
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Party/AwakeningProduction")]
	public class EffectInState : FsmStateAction 
	{
		private float time_;
		
		//-----------------------------------------------
		//! 入場時に呼ばれます。
		//-----------------------------------------------
		public override void OnEnter ()
		{
			time_ = 0.0f;
			AwakeningProductionMain.instance.light_effect_.SetActive (true);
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
			// time_ starts from zero on every entry, so each pass through this state waits the
			// full 2.7 seconds.
			if (time_ < 2.7f)
			{
				return false;
			}
			return true;
		}
	}
}

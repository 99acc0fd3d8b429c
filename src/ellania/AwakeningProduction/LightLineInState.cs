/*
 * Waits one second and then finishes, with no visual work of its own. time_ is reset on entry and
 * grows by Time.deltaTime each frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.AwakeningProduction
{
	[HutongGames.PlayMaker.ActionCategory("Party/AwakeningProduction")]
	public class LightLineInState : FsmStateAction 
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
			// The limit is 1.0 seconds of summed frame time. For example, ten frames of 0.1
			// seconds end it on the tenth.
			if (time_ < 1.0f)
			{
				return false;
			}
			return true;
		}
	}
}

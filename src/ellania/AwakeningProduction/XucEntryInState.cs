/*
 * Turns on xuc_entry_effect_ on entry and finishes after one second of summed frame time. The
 * effect stays on after this state ends, and FadeOutState's OnExit turns it off.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.AwakeningProduction
{
	/// <summary>
	/// エフェクトの表示
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Party/AwakeningProduction")]
	public class XucEntryInState : FsmStateAction 
	{
		private float time_;
		
		//-----------------------------------------------
		//! 入場時に呼ばれます。
		//-----------------------------------------------
		public override void OnEnter ()
		{
			time_ = 0.0f;
			AwakeningProductionMain.instance.xuc_entry_effect_.SetActive (true);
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
			// The state ends on the first frame where time_ is at least 1.0. For example, frame
			// times of 0.4, 0.4 and 0.3 end it on the third frame.
			if (time_ < 1.0f)
			{
				return false;
			}
			return true;
		}
	}
}

/*
 * Starts a white fade out and finishes when the fade stops running. On exit it switches off the
 * effects that XucEntryInState and EffectInState turned on.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.AwakeningProduction
{
	/// <summary>
	/// 白フェードアウト
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Party/AwakeningProduction")]
	public class FadeOutState : FsmStateAction
	{

		private FadeQuad fade_;

		/// <summary>
		/// It is cached in OnEnter so that OnExit can turn off both effects.
		/// </summary>
		private AwakeningProductionMain awakening_production_main_;

		/// <summary>
		/// 初期化
		/// </summary>
		public override void OnEnter ()
		{
			awakening_production_main_ = AwakeningProductionMain.instance;
			fade_ = awakening_production_main_.white_fade_;
			fade_.Fadeout();
		}
		/// <summary>
		/// 終了判定
		/// </summary>
		public override void OnUpdate ()
		{
			if(IsEnd()) 
			{
				Finish();
			}
		}

		public override void OnExit ()
		{
			awakening_production_main_.xuc_entry_effect_.SetActive (false);
			awakening_production_main_.light_effect_.SetActive (false);
		}
		/// <summary>
		/// 終了判定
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

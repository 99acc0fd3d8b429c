/*
 * Fades the background mask over half a second to an alpha of 0.5, shows the card, and finishes
 * once the mask stops fading.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.AwakeningProduction
{
	[HutongGames.PlayMaker.ActionCategory("Party/AwakeningProduction")]
	public class MaskInState : FsmStateAction
	{
		private FadeQuad mask_;

		/// <summary>
		/// 画面にマスク
		/// </summary>
		public override void OnEnter ()
		{
			mask_ = AwakeningProductionMain.instance.back_ground_mask_;
			mask_.FadeAlphaTo(0.5f, 0.5f);
			// The card is made visible when the mask fade starts, not when it ends.
			AwakeningProductionMain.instance.enableCard (true);
		}
		
		/// <summary>
		/// マスクが完了するまでループ
		/// </summary>
		public override void OnUpdate ()
		{
			if(IsEnd()) 
			{
				Finish();
			}
		}
		
		/// <summary>
		/// マスク
		/// </summary>
		private bool IsEnd()
		{
			if(mask_.is_fadeing)
			{
				return false;
			}
			return true;
		}
	}
}

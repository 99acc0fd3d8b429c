/*
 * Plays a jingle and a star effect with input guarded, then turns both off and finishes once
 * effect_time_ seconds of frame time have passed.
 */
using UnityEngine;

namespace ellania.BattlePiece
{
	[HutongGames.PlayMaker.ActionCategory("Party")]
	public class PieceProductionEndState : HutongGames.PlayMaker.FsmStateAction 
	{
		public GameObject star_effect;
		public float effect_time_ = 1.5f;
		private float timer_ = 0.0f;
		
		public override void OnEnter()
		{
			// Reset on enter so every entry runs the full duration, 1.5 seconds by default.
			timer_ = 0.0f;
			Singleton<BattlePieceMain>.instance.guard_collider.SetActive( true );
			Singleton<BattlePieceMain>.instance.playSe( "jingle_nurture_s" );
			star_effect.SetActive( true );
		}
		
		public override void OnUpdate()
		{
			timer_ += Time.deltaTime;
			
			// The check uses >=, so a long frame that overshoots still ends the effect on that
			// frame.
			if( timer_ >= effect_time_ )
			{
				timer_ = 0.0f;
				Singleton<BattlePieceMain>.instance.guard_collider.SetActive( false );
				star_effect.SetActive( false );
				Finish();
			}
		}
	}

}  // namespace ellania.BattlePiece

/*
 * Base for timed cut-ins: OnEnter arms a flag, and OnUpdate adds frame time until timer_ reaches
 * next_time_ (5 s by default), then calls moveEffect once.
 */
namespace ellania.Map
{
	using UnityEngine;

	public class MapNoticeCutInBase : HutongGames.PlayMaker.FsmStateAction
	{
		protected bool is_effect_animation_;

		private float timer_;
		public float next_time_ = 5.0f;
		
		public override void OnEnter()
		{
			is_effect_animation_ = true;
		}
		
		public override void OnUpdate()
		{
			timer_ += Time.deltaTime;
			if (timer_ >= next_time_ && is_effect_animation_) 
			{
				moveEffect ();
				is_effect_animation_ = false;
			}
		}

		public virtual void moveEffect(){}
	}
}

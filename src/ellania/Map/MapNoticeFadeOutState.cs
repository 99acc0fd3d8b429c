/*
 * PlayMaker action that fades the overlay back to zero alpha only when an earlier notice set
 * is_notice_fade_active, and finishes once the fade stops.
 */
namespace ellania.Map
{
	using UnityEngine;
	
	[HutongGames.PlayMaker.ActionCategoryAttribute("Map")]
	public class MapNoticeFadeOutState : HutongGames.PlayMaker.FsmStateAction
	{
		public MapNoticeFadeOutState(){}
		
		public override void OnEnter()
		{
			if (!Singleton<MapMain>.instance.is_notice_fade_active) 
			{
				Finish();
				return;
			}

			Singleton<MapMain>.instance.scene_fade.FadeAlphaTo (0.0f);
		}
		
		public override void OnUpdate()
		{
			if (!Singleton<MapMain>.instance.scene_fade.is_fading) 
			{
				Finish();
			}
		}
	}
}

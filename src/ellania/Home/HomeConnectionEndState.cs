/*
 * PlayMaker action that turns popups on for HomeMain and fades the shared fade quad to transparent
 * over half a second. Once the fade ends it starts the BGM and finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Portal;

namespace ellania.Home
{
	[ActionCategory("Home")]
	public class HomeConnectionEndState : FsmStateAction
	{
		private HomeMain	home_main_;
		
		public HomeConnectionEndState() {}
		
		public override void OnEnter()
		{
			home_main_ = HomeMain.instance;
			
			home_main_.is_use_popup = true;
			home_main_.fade_quad.FadeAlphaTo( 0.0f, 0.5f );
		}
		
		public override void OnUpdate()
		{
			if( home_main_.fade_quad.is_fadeing == false )
			{
				home_main_.playBgm();
				
				Finish();
			}
		}
	}
}

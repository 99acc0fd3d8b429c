/*
 * PlayMaker action that initialises HomeMain and sets its fade quad to opaque black, finishing in
 * the same frame it enters.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Home
{
	[ActionCategory("Home")]
	public class HomeConnectionStartState : FsmStateAction
	{
		private Color32 color_black_ = new Color32( 0, 0, 0, 255 );
		
		public HomeConnectionStartState() {}
		
		public override void OnEnter()
		{
			ellania.Portal.HomeMain home_main = ellania.Portal.HomeMain.instance;
			
			home_main.init();
			home_main.fade_quad.SetColor( color_black_ );
			
			Finish();
		}
	}
}

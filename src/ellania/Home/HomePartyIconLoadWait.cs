/*
 * Polls HomeMain each frame and finishes once the party member icons report that they have
 * finished loading.
 */
using HutongGames.PlayMaker;

namespace ellania.Home
{
	[ActionCategory("Home")]
	public class HomePartyIconLoadWait : FsmStateAction
	{
		private ellania.Portal.HomeMain	home_main_;

		public HomePartyIconLoadWait() {}

		public override void OnEnter()
		{
			home_main_ = ellania.Portal.HomeMain.instance;
		}

		public override void OnUpdate()
		{
			if( home_main_.home_party.isPartyMemberIconLoadEnd() == true )
			{
				Finish();
			}
		}
	}
}

/*
 * Plays the friend list slider and finishes once it reports eSlideStop, polling the state every
 * frame.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.HelperFriend
{
	[HutongGames.PlayMaker.ActionCategory("HelperFriend")]
	public class HelperFriendListOut : HutongGames.PlayMaker.FsmStateAction
	{
		private HelperFriendListController helper_ctl_;
		
		public override void OnEnter()
		{
			helper_ctl_ = Singleton<HelperFriendListController>.instance;
			helper_ctl_.friend_slider.play();
		}
		
		public override void OnUpdate()
		{
			if(helper_ctl_.friend_slider.getState() == Slider.SlideState.eSlideStop)
			{
				Finish();
			}
		}
	}
}

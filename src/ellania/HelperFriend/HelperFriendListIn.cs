/*
 * Moves the friend list slider according to its current state. eReversStop calls play(),
 * eSlideStop calls reves(), and any other state starts nothing. The action finishes once the
 * slider reports eSlideWait.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.HelperFriend
{
	[HutongGames.PlayMaker.ActionCategory("HelperFriend")]
	public class HelperFriendListIn : HutongGames.PlayMaker.FsmStateAction
	{
		private HelperFriendListController helper_ctl_;

		public override void OnEnter()
		{
			helper_ctl_ = Singleton<HelperFriendListController>.instance;
			switch(helper_ctl_.friend_slider.getState())
			{
			case Slider.SlideState.eReversStop:
				helper_ctl_.friend_slider.play();
				break;
			case Slider.SlideState.eSlideStop:
				helper_ctl_.friend_slider.reves();
				break;
			}
		}

		public override void OnUpdate()
		{
			// Polled every frame, so the FSM stays here until the slider reaches eSlideWait.
			if(helper_ctl_.friend_slider.getState() == Slider.SlideState.eSlideWait)
			{
				Finish();
			}
		}
	}
}

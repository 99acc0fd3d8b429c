/*
 * Plays the list slide forward, or backward when reverse_ is set, with scrolling disabled while it
 * runs. When the animation ends, scrolling is re-enabled only after a forward slide, and the state
 * finishes.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Gasha
{
	[ActionCategory("Gasha")]
	public class ListAnimMoveState:FsmStateAction
	{
		public bool reverse_;
		public ListAnimController list_anim_controller_;
	
		public override void OnEnter()
		{
			//各項目リストのアニメ開始
			list_anim_controller_.scroll_area.enabled = false;
			if(reverse_ == false)
			{
				list_anim_controller_.anim.play();
			}else{
				list_anim_controller_.anim.reverse();
			}
		}

		public override void OnUpdate()
		{
			if(list_anim_controller_.anim.isEnd())
			{
				if(reverse_ == false)
				{
					list_anim_controller_.scroll_area.enabled = true;
				}
				Finish();
			}
		}
	}
}

/*
 * Stays in its state and polls the scroll arrow controller each update, finishing on the frame the
 * controller reports that its auto-scroll reached the end of the list.
 */
using UnityEngine;

using HutongGames.PlayMaker;

namespace ellania
{
	[ActionCategory("Menu")]
	public class ScrollArrowAutoScrollState : FsmStateAction
	{
		public ScrollArrowController scroll_arrow_controller_;

		public override void OnUpdate()
		{
			if (this.scroll_arrow_controller_.ArrowButtonClick())
			{
				base.Finish();
			}
		}
	}
}

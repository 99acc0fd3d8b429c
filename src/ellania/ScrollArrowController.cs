/*
 * Shows the up and down arrows according to the scroll area's position and runs one
 * arrow-triggered auto-scroll at a time. _upper or _lower subscribes a single step method to
 * arrow_click_, seeds time_ from the current scroll value and sends the FSM event. The FSM's
 * auto-scroll state then calls ArrowButtonClick every frame; each call moves time_ and writes the
 * curve's value at that time to the scroll area. When the area reaches 0 or 1, the step
 * unsubscribes itself and returns true.
 */
using UnityEngine;

using HutongGames.PlayMaker;

namespace ellania
{
	public class ScrollArrowController : MonoBehaviour {
		[SerializeField]
		private GameObject upper_arrow_;

		[SerializeField]
		private GameObject lower_arrow_;

		[SerializeField]
		private tk2dUIScrollableArea scrollable_area_;

		[SerializeField]
		private PlayMakerFSM main_fsm_;

		[SerializeField]
		private AnimationCurve animation_curve_;

		private float time_;

		[SerializeField]
		private string arrow_message_event_ = "UpperArrow";

		public event arrowClickEventHandler arrow_click_;

		public bool ArrowButtonClick()
		{
			// With no scroll running this returns false; _upper and _lower subscribe only when the
			// event is empty, so one step method at most is attached.
			return this.arrow_click_ != null && this.arrow_click_();
		}

		private void _scrollArrowShowSwitch()
		{
			// At the top (0 or below) only the down arrow shows; at the bottom (1 or above) only
			// the up arrow shows; in between both show.
			if (this.scrollable_area_.Value <= 0f)
			{
				this.upper_arrow_.SetActive(false);
				this.lower_arrow_.SetActive(true);
			}
			else if (this.scrollable_area_.Value >= 1f)
			{
				this.lower_arrow_.SetActive(false);
				this.upper_arrow_.SetActive(true);
			}
			else
			{
				if (!this.upper_arrow_.activeSelf)
				{
					this.upper_arrow_.SetActive(true);
				}
				if (!this.lower_arrow_.activeSelf)
				{
					this.lower_arrow_.SetActive(true);
				}
			}
		}

		private bool _listAutoScrollUpper()
		{
			if (this.scrollable_area_.Value <= 0f)
			{
				this.arrow_click_ -= new arrowClickEventHandler(this._listAutoScrollUpper);
				this.time_ = 0f;
				return true;
			}
			// time_ counts down from the starting scroll value, and the curve maps time to
			// position. With an identity curve, starting at 0.6 takes about 0.6 seconds to reach
			// 0.
			this.time_ -= Time.deltaTime;
			this.scrollable_area_.Value = this.animation_curve_.Evaluate(this.time_);
			return false;
		}

		private bool _listAutoScrollLower()
		{
			if (this.scrollable_area_.Value >= 1f)
			{
				this.arrow_click_ -= new arrowClickEventHandler(this._listAutoScrollLower);
				this.time_ = 0f;
				return true;
			}
			this.time_ += Time.deltaTime;
			this.scrollable_area_.Value = this.animation_curve_.Evaluate(this.time_);
			return false;
		}

		private void _upper()
		{
			// The null check ignores arrow presses while a scroll is already running.
			if (this.arrow_click_ == null)
			{
				this.arrow_click_ += new arrowClickEventHandler(this._listAutoScrollUpper);
				this.time_ = this.scrollable_area_.Value;
				this.main_fsm_.SendEvent(this.arrow_message_event_);
			}
		}

		private void _lower()
		{
			if (this.arrow_click_ == null)
			{
				this.arrow_click_ += new arrowClickEventHandler(this._listAutoScrollLower);
				this.time_ = this.scrollable_area_.Value;
				this.main_fsm_.SendEvent(this.arrow_message_event_);
			}
		}

		private void Update()
		{
			this._scrollArrowShowSwitch();
		}
	}
}

/*
 * Shows spirit as a row of icons and refills it one point per countdown. setSpirit first redraws
 * the icons, then starts the recovery timer; Update drives _setTimeCount while the timer runs. The
 * first _setSpirit call lazily initialises the icon list, base position and calculator, so it must
 * come before any timer work.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ellania.Portal {
	public class SpiritController : MonoBehaviour {
		private const int recover_time_range_ = 30;
		
		[SerializeField]
		private ellania.RaidBoss.SpiritList spirit_list_;
		
		[SerializeField]
		private float offset_;
		
		public void setSpirit(int in_spirit, int in_max_spirit, int in_recover_time) {
			_setSpirit(in_spirit, in_max_spirit);
			_setRecoverTime(in_recover_time);
		}
		
		public int max_spirit_ {
			get;
			private set;
		}
		
		public int spirit_ {
			get;
			private set;
		}
		
		void Update() {
			if(is_update_) {
				_setTimeCount();
			}
		}
		
		private void _initialize() {
			spirit_list_.initialize();
			
			base_position_ = this.transform.localPosition;
			
			spirit_list_.setParent(this.transform);
			
			time_limit_calc_ = new TimeLimitCalculation();
		}
		
		private void _setSpirit(int in_spirit, int in_max_spirit) {
			if(!is_init) {
				_initialize();
				is_init = true;
			}
			
			// Icons are respawned only when the maximum changes, so repeated calls with the same
			// maximum just recolour them.
			if(max_spirit_ != in_max_spirit) {
				spirit_list_.despawn(max_spirit_);
				max_spirit_ = in_max_spirit;
				spirit_list_.spawn(in_max_spirit);
			}
			spirit_ = in_spirit;
			
			object[] list = spirit_list_.stack.ToArray();
			for(int i=0; i<list.Length; ++i) {
				KeyValuePair<int, Transform> pair = (KeyValuePair<int, Transform>)list[i];
				tk2dSprite sprite = pair.Value.gameObject.GetComponent<tk2dSprite>();
				// The first in_spirit icons get the full sprite and the rest the empty one; with 3
				// of 5, indices 0 to 2 are full.
				sprite.spriteId = sprite.GetSpriteIdByName((i < in_spirit) ? "portal_icon_spirit0" : "portal_icon_spirit1");
			}
			Vector3 pos = base_position_;
			// The row shifts right by offset_ per extra icon: offset 0.2 with a maximum of 5 moves
			// it 0.8 from the base position.
			pos.x += offset_*(in_max_spirit-1);
			this.transform.localPosition = pos;
		}
		

		private void _setRecoverTime(int in_recovery_time) {
			
			// Zero or negative time returns without touching is_update_, so any running countdown
			// keeps running.
			if(in_recovery_time <= 0)
				return;
			
			DateTime l_recovery_date = DateTime.Now.AddSeconds(in_recovery_time);
			
			end_time_ = (long)l_recovery_date.Subtract( time_limit_calc_.utc_time_default ).TotalSeconds;
			is_update_ = true;
		}
		
		private void _setTimeCount() {
			int countdown_minites = 0, countdown_seconds = 0;
			time_limit_calc_.getTimeCountDown(end_time_, recover_time_range_, out countdown_minites, out countdown_seconds);
			
			// next_countdown_wait_ lets a zero reading add only one spirit; it clears only once
			// the minute count is above zero again.
			if(countdown_minites <= 0) {
				if(countdown_seconds <= 0) {
					if(next_countdown_wait_) {
						return;
					}
					spirit_++;
					_setSpirit(spirit_, max_spirit_);
					if(spirit_ >= max_spirit_) {
						is_update_ = false;
					}
					next_countdown_wait_ = true;
				}
			} else {
				next_countdown_wait_ = false;
			}
		}
		

		private TimeLimitCalculation time_limit_calc_;
		
		private long end_time_;
		
		private Vector3 base_position_ = Vector3.zero;
		
		private bool is_update_;
		
		private bool is_init;
		
		private bool next_countdown_wait_;
	}
}

/*
 * Shows rank, maximum AP, cost and follow counts before and after the battle as number sprites,
 * and runs a message that slides in, waits for a tap or the back key, slides out and then sets the
 * end flag. Each before setter stores its value so the matching after setter can tint the new
 * number with diff_color_ only when it grew, which means the before values must be set first.
 * Callers start PlayMessage and then poll IsEnd.
 */
using UnityEngine;
using System.Collections;

namespace ellania.Battle {
	public class BattleRankResult : MonoBehaviour {
		/// <summary>
		/// Before values kept for comparison; they stay 0 until the matching before setter runs
		/// with its sprite assigned.
		/// </summary>
		private int ap_num_before_;
		private int cost_num_before_;
		private int follow_num_before_;

		private bool is_end_;

		private bool is_touch_;

		[SerializeField]
		private Color diff_color_;

		[SerializeField]
		private NumberSpriteManager rank_before;
		[SerializeField]
		private NumberSpriteManager rank_after_;
		[SerializeField]
		private NumberSpriteManager ap_before_;
		[SerializeField]
		private NumberSpriteManager ap_after_;
		[SerializeField]
		private NumberSpriteManager cost_before_;
		[SerializeField]
		private NumberSpriteManager cost_after_;
		[SerializeField]
		private NumberSpriteManager follow_before_;
		[SerializeField]
		private NumberSpriteManager follow_after_;
		
		[SerializeField]
		private BaseAnimation in_anime_;
		
		public void setBeforeRankNumber( int in_num ){
			if( this.rank_before != null ){
				this.rank_before.SetNumberSprite (in_num);
			}
		}
		/// <summary>
		/// The new rank is tinted whenever it is shown, with no comparison.
		/// </summary>
		public void setAfterRankNumber( int in_num ){
			if( this.rank_after_ != null ){
				this.rank_after_.SetNumberSprite (in_num);
				this.rank_after_.SetColor(diff_color_);
			}
		}
		
		public void setBeforeMaxApNumber( int in_num ){
			if( this.ap_before_ != null ){
				this.ap_before_.SetNumberSprite (in_num);
				ap_num_before_ = in_num;
			}
		}
		public void setAfterMaxApNumber( int in_num ){
			if( this.ap_after_ != null ){
				this.ap_after_.SetNumberSprite (in_num);
				// Example: before 100 and after 105 tints the after number; an equal or lower
				// value keeps the sprite's own color.
				if( in_num > ap_num_before_ )
					this.ap_after_.SetColor(diff_color_);
			}
		}
		
		public void setBeforeMaxCostNumber( int in_num ){
			if( this.cost_before_ != null ){
				this.cost_before_.SetNumberSprite (in_num);
				cost_num_before_ = in_num;
			}
		}
		public void setAfterMaxCostNumber( int in_num ){
			if( this.cost_after_ != null ){
				this.cost_after_.SetNumberSprite (in_num);
				if( in_num > cost_num_before_ )
					this.cost_after_.SetColor(diff_color_);
			}
		}
		
		public void setBeforeMaxFollowNumber( int in_num ){
			if( this.follow_before_ != null ){
				this.follow_before_.SetNumberSprite (in_num);
				follow_num_before_ = in_num;
			}
		}
		public void setAfterMaxFollowNumber( int in_num ){
			if( this.follow_after_ != null ){
				this.follow_after_.SetNumberSprite (in_num);
				if( in_num > follow_num_before_ )
					this.follow_after_.SetColor(diff_color_);
			}
		}
		
		public void PlayMessage(){
			is_end_ = false;

			StartCoroutine (Message ());
		}

		public bool IsEnd() {
			return is_end_;
		}

		/// <summary>
		/// Plays the select sound and sets the touch flag that Message polls; Message also
		/// subscribes this to the back key while it waits.
		/// </summary>
		public void OnDown() {
			BattleScene.instance.PlaySe ("select");
			is_touch_ = true;
		}

		private IEnumerator Message() {
			// On an inactive object the animation is not played, and its wait counts as already
			// finished.
			if( this.gameObject.activeSelf ){
				in_anime_.play ();
			}
			
			while (true) {
				bool is_end = true;
				if( this.gameObject.activeSelf ){
					if( !in_anime_.isEnd () ){
						is_end = false;
					}
				}
				
				if( is_end ){
					break;
				}
				
				yield return null;
			}

			//戻るボタンをイベント処理に追加
			BattleScene.instance.battle_result.android_back_key.back += this.OnDown;
			// Waits until OnDown sets is_touch_.
			while (true) {
				if (is_touch_) {
					break;
				}
				yield return null;
			}
			//1フレーム遅らせる
			yield return null;
			
			//戻るボタンはイベントから削除
			BattleScene.instance.battle_result.android_back_key.back -= this.OnDown;

			// Plays the same animation in reverse to slide the message out.
			if( this.gameObject.activeSelf ){
				in_anime_.reverse ();
			}
			
			while (true) {
				bool is_end = true;
				if( this.gameObject.activeSelf ){
					if( !in_anime_.isEnd () ){
						is_end = false;
					}
				}
				
				if( is_end ){
					break;
				}
				
				yield return null;
			}
			
			// Set before the final frame, so IsEnd turns true while the coroutine still yields
			// once more.
			this.is_end_ = true;
			
			//1フレーム遅らせる（画面が超高速でスライドすることを防ぐ）
			yield return null;
		}
	}
}

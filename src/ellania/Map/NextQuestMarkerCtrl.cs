/*
 * Controls the next-quest marker shown at a map place. Its pieces are a rise animation on
 * next_maker_trans_anim_, a fade animation on each object in next_quest_maker_list_, and direct
 * alpha setting on those objects' sprites. Each public method simply forwards to a private one.
 * PlacePoint turns the marker on, polls isAlphaAnimEnd until it reports true, and then calls
 * playMakerAnim.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Map
{
	// 次クエストできるよ！マーカー〜クエストアナウンスの表示の制御
	public class NextQuestMarkerCtrl : MonoBehaviour 
	{
		[SerializeField]
		private TranslationAnimation next_maker_trans_anim_; // 次のクエストマーカー上昇アニメーション
		[SerializeField]
		private List<GameObject> next_quest_maker_list_  = new List<GameObject>(); // フェードイン、フェードアウトさせる要素群
		[SerializeField]
		private float announce_pos_y_val_ = 200f; // クエストアナウンスでのポジションY


		// アルファアニメーションが終了しているか
		public bool isAlphaAnimEnd()
		{
			return _isAlphaAnimEnd();
		}

		// 上エフェクト再生
		public void playMakerAnim()
		{
			_playMakerAnim();
		}

		// フェードイン/フェードアウトアニメーション再生
		public void playAlphaAnim()
		{
			_playAlphaAnim();
		}

		// 有効無効
		public void setEnable(bool in_enabled)
		{
			_setEnable(in_enabled);
		}

		// アルファ値を設定する
		public void setAlphaValue(float in_val)
		{
			_setAlphaValue(in_val);
		}

		// クエストアナウンス用のポジションに合わせる
		public void setMakerPositionByQuestAnnounce()
		{
			_setMakerPositionByQuestAnnounce();
		}

		// アルファアニメーションが終了しているか
		private bool _isAlphaAnimEnd()
		{
			// Returns true only when every element's fade has ended; an empty list counts as
			// ended.
			foreach (var data in next_quest_maker_list_)
			{
				var alpha_ani = data.GetComponent<tk2dSpriteAlphaAnimation>();
				if (alpha_ani.isEnd() == false)
				{
					return false;
				}
			}

			return true;
		}

		// 上エフェクト再生
		private void _playMakerAnim()
		{
			next_maker_trans_anim_.play();
		}

		// フェードイン/フェードアウトアニメーション再生
		private void _playAlphaAnim()
		{
			foreach (var data in next_quest_maker_list_)
			{
				var alpha_ani = data.GetComponent<tk2dSpriteAlphaAnimation>();
				alpha_ani.play();
			}
		}

		// クエストアナウンス用のポジションに合わせる
		private void _setMakerPositionByQuestAnnounce()
		{
			var pos = transform.localPosition;
			// Only y is replaced, so the marker keeps its local x and z.
			pos.y = announce_pos_y_val_;
			transform.localPosition = pos;
		}

		// 有効無効
		private void _setEnable(bool in_enabled)
		{
			gameObject.SetActive(in_enabled);
		}

		// アルファ値を設定する
		private void _setAlphaValue(float in_val)
		{
			foreach (var data in next_quest_maker_list_)
			{
				// Only the alpha channel changes; the rest of each sprite's colour is kept.
				var sprite = data.GetComponent<tk2dSprite>();
				var color = sprite.color;
				color.a = in_val;
				sprite.color = color;
			}

		}
		
	}
}

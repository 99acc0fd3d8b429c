/*
 * A scrolling list of owned battle pieces, built on BaseList, with its own lock mode and sorting.
 * Lock mode swaps the lock sprite, disables and grays the back button, shows fade_collider_ and
 * pushes the mode into each item object's BattlePieceItem. lock_diff_flag_ is set when lock mode
 * turns on and is cleared only by setOffLockDiff. setSort strips each entry down to its
 * BattlepieceData and passes that list to BattlePieceSort, with the sort type as an int.
 */
using UnityEngine;

namespace ellania.BattlePiece
{
	public class BattlePieceList : BaseList<BattlePieceCustomData>
	{
		/// <summary>
		/// ロックボタン
		/// </summary>
		[SerializeField]
		private tk2dSprite lock_button_;

		/// <summary>
		/// 戻るボタン
		/// </summary>
		[SerializeField]
		private BoxCollider2D back_button_;

		/// <summary>
		/// This object is active only while lock mode is on.
		/// </summary>
		[SerializeField]
		private GameObject fade_collider_;

		/// <summary>
		/// 移動演出
		/// </summary>
		[SerializeField]
		private TrainingAwakeningCommon.ProductionController		move_animation_;

		/// <summary>
		/// トランスレーション
		/// </summary>
		[SerializeField]
		private TranslationAnimation		anim_;

		/// <summary>
		/// ロック状態かどうか
		/// </summary>
		private bool lock_mode_;

		/// <summary>
		/// 装着済みリストから操作が行われたためこのクラスでもロック状態を変更する必要がある
		/// </summary>
		private bool lock_diff_flag_;

		/// <summary>
		/// One sorter instance is reused by every setSort call.
		/// </summary>
		private BattlePieceSort sort_ = new BattlePieceSort();

		public bool lock_diff_flag
		{
			get
			{
				return lock_diff_flag_;
			}
		}
		public bool lock_mode
		{
			get
			{
				return lock_mode_;
			}
		}

		public TrainingAwakeningCommon.ProductionController move_animation
		{
			get
			{
				return move_animation_;
			}
		}

		public TranslationAnimation anim
		{
			get
			{
				return anim_;
			}
		}

		/// <summary>
		/// バトルピースデータ取得
		/// </summary>
		/// <returns>The battle piece data.</returns>
		/// <param name="in_instance_id">In instance identifier.</param>
		public BattlepieceData getBattlePieceData(long in_instance_id)
		{
			foreach(var item in item_list)
			{
				// The lookup matches battlepiece_id and returns the first hit. With no hit it logs
				// a warning and returns null.
				if(in_instance_id == item.base_.battlepiece_id)
				{
					return item.base_;
				}
			}
			Debug.LogWarning ("NONE BattlePiece in_instance_id = " +in_instance_id );
			return null;
		}

		/// <summary>
		/// ロックモードに変更
		/// </summary>
		public void changeLockMode()
		{
			changeLockMode (!lock_mode_);
		}

		public void changeLockMode(bool in_mode)
		{
			lock_mode_ = in_mode;
			if(lock_mode_)
			{
				lock_button_.spriteId = lock_button_.GetSpriteIdByName("button_goback_2");
				back_button_.enabled = false;
				// A 0.6 gray tint marks the back button as disabled while locked, and turning lock
				// off restores white.
				back_button_.GetComponent<tk2dSprite>().color = new Color(0.6f, 0.6f, 0.6f, 1.0f);
				fade_collider_.SetActive (true);
				lock_diff_flag_ = true;
			}
			else
			{
				lock_button_.spriteId = lock_button_.GetSpriteIdByName("maseki_BTN_lock0");
				back_button_.enabled = true;
				back_button_.GetComponent<tk2dSprite>().color = Color.white;
				fade_collider_.SetActive (false);
			}
			foreach(var item in item_object_list)
			{
				// GetComponent runs for each entry, so every object in item_object_list must carry
				// a BattlePieceItem.
				item.Value.gameObject.GetComponent<BattlePieceItem>().setLockMode(lock_mode_);
			}
		}

		/// <summary>
		/// ソート開始
		/// </summary>
		/// <returns>The sort.</returns>
		/// <param name="in_type">In type.</param>
		/// <param name="in_list">In list.</param>
		public System.Collections.Generic.List<BattlepieceData> setSort(BattlePieceSort.SortType in_type, System.Collections.Generic.List<BattlePieceCustomData> in_list)
		{
			var out_list = new System.Collections.Generic.List<BattlepieceData>();
			foreach(var item in in_list)
			{
				out_list.Add (item.base_);
			}
			// The cast passes the enum's underlying integer to the sorter.
			return sort_.setSort ((int)in_type, out_list);
		}
		public void setOffLockDiff()
		{
			lock_diff_flag_ = false;
		}
	}
}

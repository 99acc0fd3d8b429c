/*
 * Fills the equipped-piece slots from the top screen's equip_list and keeps a lock mode for those
 * slots. create looks up each equipped id in battle_piece_list and hands the results, in order, to
 * the serialized item slots. searchEquipListNumber gives an id's position in equip_list. Changing
 * lock mode swaps the lock button sprite, toggles fade_collider_ and pushes the mode to every
 * slot. lock_diff_flag_ records that lock mode was turned on until setOffLockDiff clears it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.BattlePiece
{
	public class BattlePieceEquip : MonoBehaviour
	{
		/// <summary>
		/// 装着済みアイテムリスト
		/// </summary>
		[SerializeField]
		private List<BattlePieceEquipItem>		item_list_;

		/// <summary>
		/// ロックボタン
		/// </summary>
		[SerializeField]
		private tk2dSprite lock_button_;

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
		/// ロック状態かどうか
		/// </summary>
		private bool lock_mode_;

		/// <summary>
		/// 所持リストから操作が行われたためこのクラスでもロック状態を変更する必要がある
		/// </summary>
		private bool lock_diff_flag_;

		/// <summary>
		/// The flag is set each time lock mode is switched on and is cleared only by
		/// setOffLockDiff. Switching lock mode off leaves it set.
		/// </summary>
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

		/// <summary>
		/// 作成
		/// </summary>
		public void create()
		{
			var piece_top = BattlePieceMain.instance.battle_piece_top;
			var temp_item_list = new List<BattlePieceCustomData>();
			// An id with no matching piece adds null here, and the slot at that position then
			// receives null in setItem.
			foreach(var item in piece_top.equip_list)
			{
				temp_item_list.Add (_getPieceData (item));
			}
			_createItemList (temp_item_list);
		}

		/// <summary>
		/// 装着済みアイテムリストの添字を検索
		/// </summary>
		/// <returns>The equip list number.</returns>
		/// <param name="in_instance_id">In instance identifier.</param>
		public long searchEquipListNumber(long in_instance_id)
		{
			var piece_top = BattlePieceMain.instance.battle_piece_top;
			// The result is a zero-based position, so the third equipped id gives 2. An id that is
			// not equipped gives -1 and logs a warning.
			int number = 0;
			foreach(var item in piece_top.equip_list)
			{
				if(in_instance_id == item)
				{
					return number;
				}
				++number;
			}
			Debug.LogWarning ("No much : id = " +in_instance_id);
			return -1;
		}

		/// <summary>
		/// ロックモードに変更
		/// </summary>
		public void changeLockMode()
		{
			// This overload toggles the current mode, so two calls bring back the original mode.
			changeLockMode (!lock_mode_);
		}

		public void changeLockMode(bool in_mode)
		{
			lock_mode_ = in_mode;
			if(lock_mode_)
			{
				lock_button_.spriteId = lock_button_.GetSpriteIdByName("button_goback_2");
				fade_collider_.SetActive (true);
				lock_diff_flag_ = true;
			}
			else
			{
				lock_button_.spriteId = lock_button_.GetSpriteIdByName("maseki_BTN_lock0");
				fade_collider_.SetActive (false);
			}
			foreach(var item in item_list_)
			{
				item.setLockMode(lock_mode_);
			}
		}

		public void setOffLockDiff()
		{
			lock_diff_flag_ = false;
		}

		/// <summary>
		/// 装着済みアイテムのデータ取得
		/// </summary>
		/// <returns>The piece data.</returns>
		/// <param name="in_instance_id">In instance identifier.</param>
		private BattlePieceCustomData _getPieceData(long in_instance_id)
		{
			var piece_top = BattlePieceMain.instance.battle_piece_top;
			foreach(var item in piece_top.battle_piece_list)
			{
				// The match is on battlepiece_id, the per-instance id, not on base_id.
				if(item.base_.battlepiece_id == in_instance_id)
				{
					return item;
				}
			}
			Debug.LogWarning ("PieceData NULL : id = "+in_instance_id);
			return null;
		}

		/// <summary>
		/// アイテムリスト作成
		/// </summary>
		/// <param name="in_list">In list.</param>
		private void _createItemList(List<BattlePieceCustomData> in_list)
		{
			// If more pieces are equipped than there are slots, no slot is filled at all. With
			// fewer pieces, the slots past the end keep whatever they held before.
			if(item_list_.Count < in_list.Count)
			{
				Debug.LogError ("in_list.Count Over = " + in_list.Count);
				return;
			}
			for(int i = 0; i < in_list.Count; ++i)
			{
				item_list_[i].setItem (in_list[i]);
			}
		}
	}
}

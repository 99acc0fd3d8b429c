/*
 * Adds a strengthening icon to the base piece item. The icon is grayed and its collider disabled
 * once the piece reaches the max_level from its master record. Awake caches the icon's
 * BoxCollider2D, and setItem runs the base fill-in before choosing gray or white. The two push
 * handlers forward piece_data to the top screen's event listener by message name.
 */
using UnityEngine;

namespace ellania.BattlePiece
{
	public class BattlePieceEquipItem : BattlePieceItem
	{
		/// <summary>
		/// 強化アイコンスプライト
		/// </summary>
		[SerializeField]
		private tk2dSprite strengthening_sprite_;

		/// <summary>
		/// 強化アイコンコライダー
		/// </summary>
		private BoxCollider2D strengthening_collider_;

		public override void setItem(BattlePieceCustomData in_item)
		{
			base.setItem (in_item);
			var title = GameSystem.master_storage.getBattlepiece (in_item.base_.base_id);
			if(strengthening_sprite_ != null)
			{
				// For example, level 10 with max_level 10 turns the collider off and the sprite
				// gray, while level 9 keeps it white and tappable.
				if(in_item.base_.level >= title.max_level)
				{
					strengthening_collider_.enabled = false;
					strengthening_sprite_.color = Color.gray;
				}
				else
				{
					strengthening_collider_.enabled = true;
					strengthening_sprite_.color = Color.white;
				}
			}
		}

		/// <summary>
		/// 最初
		/// </summary>
		private void Awake()
		{
			if(strengthening_sprite_ != null)
			{
				strengthening_collider_ = strengthening_sprite_.gameObject.GetComponent<BoxCollider2D>();
			}

		}
		/// <summary>
		/// 戦闘用ピース入れ替え
		/// </summary>
		private void _pushEquipChange()
		{
			// This sends the _itemPage message with this item's piece data to the top screen's
			// listener.
			BattlePieceMain.instance.battle_piece_top.event_lisnener.SendMessage ("_itemPage", piece_data);
		}

		/// <summary>
		/// 強化
		/// </summary>
		private void _pushTraining()
		{
			// This sends the _training message in the same way, for the strengthening flow.
			BattlePieceMain.instance.battle_piece_top.event_lisnener.SendMessage ("_training", piece_data);
		}
	}
}

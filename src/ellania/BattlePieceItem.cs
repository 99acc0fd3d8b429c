/*
 * One row or slot that shows a battle piece. setItem fills the icon, name, levels, rarity and
 * description from the master record for the piece's base_id, then applies lock visuals using the
 * top screen's current lock flag. Lock mode shows the item's lock button and disables the item's
 * own collider. changeLock flips is_lock on this item's data and copies it to the top screen's
 * record with the same battlepiece_id. setLockIcon picks one overlay: the lock mark when in lock
 * mode and locked, otherwise the equipped mark when is_set_icon_ is on and the piece is equipped.
 */
using UnityEngine;

namespace ellania
{
	/// <summary>
	/// 戦闘用ピースのアイテム
	/// </summary>
	public class BattlePieceItem : BaseItem<BattlePieceCustomData>
	{

		/// <summary>
		/// アイテム
		/// </summary>
		[SerializeField]
		protected ItemIcon				item_icon_;

		/// <summary>
		/// アイテム名
		/// </summary>
		[SerializeField]
		protected TextMesh				item_name_;

		/// <summary>
		/// 現在のレベル
		/// </summary>
		[SerializeField]
		protected TextMesh				item_now_level_;

		/// <summary>
		/// 最大レベル
		/// </summary>
		[SerializeField]
		protected TextMesh				item_max_level_;

		/// <summary>
		/// レアリティ
		/// </summary>
		[SerializeField]
		protected SpriteNumber	item_rare_;

		/// <summary>
		/// 説明文
		/// </summary>
		[SerializeField]
		protected TextMesh				description_;

		/// <summary>
		/// ロックマーク
		/// </summary>
		[SerializeField]
		protected tk2dSprite			lock_icon_;

		/// <summary>
		/// This button is active only in lock mode, and its sprite shows whether the piece is
		/// locked.
		/// </summary>
		[SerializeField]
		private tk2dSprite			lock_button_;

		[SerializeField]
		private BattlePiece.BattlePieceEquipSlot slot_;

		/// <summary>
		/// アイテムのコライダー
		/// </summary>
		[SerializeField]
		protected BoxCollider2D 		collider_;

		/// <summary>
		/// アイテムの高さ
		/// </summary>
		[SerializeField]
		protected int                 height_ = 160;

		/// <summary>
		/// When true, equipped pieces show the set mark whenever the lock mark does not apply.
		/// </summary>
		[SerializeField]
		protected bool is_set_icon_;

		/// <summary>
		/// This is set by setItem, and lockIcon returns early while it is null.
		/// </summary>
		protected BattlePieceCustomData piece_data_;

		/// <summary>
		/// ロックモード
		/// </summary>
		private bool lock_mode_;

		public BattlePieceCustomData piece_data
		{
			get
			{
				return piece_data_;
			}
		}

		public BattlePiece.BattlePieceEquipSlot slot
		{
			get{ return slot_; }
		}

		/// <summary>
		/// This returns the serialized height_, which is 160 unless set in the inspector.
		/// </summary>
		public override int getHeight()
		{
			return height_;
		}

		/// <summary>
		/// アイテム設定
		/// </summary>
		/// <param name="in_item">In item.</param>
		public override void setItem (BattlePieceCustomData in_item)
		{
			piece_data_ = in_item;
			var title = GameSystem.master_storage.getBattlepiece (in_item.base_.base_id);
			item_now_level_.text = piece_data_.base_.level.ToString ();
			item_icon_.setItem (8, title.icon_type);
			item_name_.text = title.name;
			item_max_level_.text = title.max_level.ToString ();
			item_rare_.number = title.rarity;
			description_.text = CardUtility.getBattlePieceText (title, in_item.base_);
			setLockIcon ();
			// Reading the top screen's lock flag makes a newly filled item match the mode already
			// in effect.
			setLockMode (BattlePiece.BattlePieceMain.instance.battle_piece_top.getLockFlg ());
		}

		/// <summary>
		/// ロックモード
		/// </summary>
		public void setLockMode(bool in_flg)
		{
			lock_mode_ = in_flg;
			lock_button_.gameObject.SetActive (in_flg);
			lockIcon ();
		}

		/// <summary>
		/// 現在のレベル設定
		/// </summary>
		/// <param name="level">Level.</param>
		public void setTextLevel(int level)
		{
			item_now_level_.text = level.ToString ();
		}
		/// <summary>
		/// 説明文を取得
		/// </summary>
		/// <returns>The description.</returns>
		public TextMesh getDescription()
		{
			return description_;
		}

		/// <summary>
		/// 説明文を設定
		/// </summary>
		/// <param name="level">Level.</param>
		public void setDescription(int level)
		{
			// The level is set only while building the text, then the previous level is put back.
			var title = GameSystem.master_storage.getBattlepiece (piece_data_.base_.base_id);
			var temp_data = piece_data_.base_;
			var prev_level = temp_data.level;
			temp_data.level = level;
			description_.text = CardUtility.getBattlePieceText (title, temp_data);
			temp_data.level = prev_level;
		}

		/// <summary>
		/// 最大レベルを得る
		/// </summary>
		/// <returns>The max level.</returns>
		public int getMaxLevel()
		{
			var title = GameSystem.master_storage.getBattlepiece (piece_data_.base_.base_id);
			return title.max_level;
		}

		/// <summary>
		/// ロック機能
		/// </summary>
		protected void changeLock()
		{
			var piece_main = BattlePiece.BattlePieceMain.instance;
			piece_main.playSe ("select");
			// is_lock is an int flag: 0 becomes 1, and any other value becomes 0.
			piece_data_.base_.is_lock = (piece_data_.base_.is_lock == 0) ? 1 : 0;
			var battlePiece = piece_main.battle_piece_top.getBattlePiece (piece_data_.base_.battlepiece_id);
			// The new value is copied into the top screen's record of the same piece so both hold
			// the same lock state.
			battlePiece.is_lock = piece_data_.base_.is_lock;
			var test = piece_main.battle_piece_top.getBattlePiece (piece_data_.base_.battlepiece_id);
			Debug.Log ("test.is_lock = " + test.is_lock);
			lockIcon ();
		}

		/// <summary>
		/// ロックマーク
		/// </summary>
		protected void lockIcon()
		{
			if(piece_data_ == null)
			{
				return;
			}
			if(collider_ != null)
			{
				// The item's own collider is off while lock mode is on and back on when it is off.
				collider_.enabled = (lock_mode_ == true) ? false : true;
			}
			// A value of 1 shows the locked button sprite, and any other value shows the unlocked
			// one.
			if(piece_data_.base_.is_lock == 1)
			{
				lock_button_.spriteId = lock_button_.GetSpriteIdByName ("maseki_BTN_lock1");
			}
			else
			{
				lock_button_.spriteId = lock_button_.GetSpriteIdByName ("maseki_BTN_lock2");
			}
			setLockIcon ();
		}

		/// <summary>
		/// アイコンを出すかどうか
		/// </summary>
		protected void setLockIcon()
		{
			// The overlay is hidden first, so when neither case applies, nothing is left over from
			// a previously shown piece.
			lock_icon_.gameObject.SetActive (false);
			if(lock_mode_ && piece_data_.base_.is_lock == 1)
			{
				lock_icon_.gameObject.SetActive (true);
				lock_icon_.SetSprite ("masek_icon_lock");
			}
			else if(is_set_icon_ && piece_data_.is_equip)
			{
				lock_icon_.gameObject.SetActive (true);
				lock_icon_.SetSprite ("masek_icon_set");
			}
		}

		/// <summary>
		/// 戦闘用ピース入れ替え
		/// </summary>
		private void _pushEquipChange()
		{
			// This sends piece_data_ by message name to _itemPage on the top screen's listener.
			BattlePiece.BattlePieceMain.instance.battle_piece_top.event_lisnener.SendMessage ("_itemPage", piece_data_);
		}

		/// <summary>
		/// プレイメーカーで引数にジェネリクスを使用したためでエラーが発生するテクニック
		/// </summary>
		private void _adoidanceAOTCompileError ()
		{
			// Building this list type once makes it exist for PlayMaker calls that pass it as a
			// generic argument under ahead-of-time compilation. The instance is thrown away.
			var _ = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<BattlePieceCustomData, Transform>>();
		}
	}
}

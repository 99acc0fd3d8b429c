/*
 * Sell-screen list item for a battle piece. setItem fills the icon, name, levels, description and
 * rarity from master data, then marks locked or equipped pieces as improper with a lock or set
 * icon and a disabled collider, or shows a select icon for selected pieces. Clicks are forwarded
 * to send_object_ only while the item is not improper.
 */
using UnityEngine;

namespace ellania.Sell
{
	public class SellBattlePieceItem : BattlePieceItem
	{
		[SerializeField]
		GameObject improper_;

		[SerializeField]
		GameObject send_object_;
		bool is_lock_;
		
		////////////////////////////////
		// プロパティ
		////////////////////////////////
		
		public BattlePieceCustomData getBattlePieceCustomData()
		{
			return piece_data_;
		}

		public GameObject improper
		{
			get { return improper_; }
		}
		
		public bool isLock()
		{
			return is_lock_;
		}

		////////////////////////////////
		// BaseItemの実装
		////////////////////////////////
		public override void setItem(BattlePieceCustomData in_item)
		{
			piece_data_ = in_item;
			var master = GameSystem.master_storage.getBattlepiece(in_item.base_.base_id);
			item_icon_.setItem(GameDef.PRIZE_TYPE_BATTLEPIECE, master.icon_type);
			item_name_.text = master.name;
			item_now_level_.text = piece_data_.base_.level.ToString();
			item_max_level_.text = master.max_level.ToString(); 
			description_.text = CardUtility.getBattlePieceText(master, piece_data_.base_);
			item_rare_.number = master.rarity;
			improper_.SetActive(false);
			lock_icon_.gameObject.SetActive(false);
			collider_.enabled = true;
			// Checks run in priority order: lock beats equip and equip beats selection, so a
			// locked, equipped piece shows only the lock icon.
			if(piece_data_.base_.is_lock == 1)
			{
				improper_.SetActive(true);
				lock_icon_.gameObject.SetActive(true);
				lock_icon_.SetSprite("masek_icon_lock");
				collider_.enabled = false;
			}			
			else if(piece_data_.is_equip)
			{
				improper_.SetActive(true);
				lock_icon_.gameObject.SetActive(true);
				lock_icon_.SetSprite("masek_icon_set");
				collider_.enabled = false;
			}
			else if(piece_data_.is_select)
			{
				lock_icon_.gameObject.SetActive(true);
				lock_icon_.SetSprite("masek_icon_select");
			}
		}

		/// <summary>
		/// Only toggles the select icon; improper_ and the collider stay as they are.
		/// </summary>
		public void setSelect(bool is_select)
		{
			lock_icon_.gameObject.SetActive(is_select);
			if(is_select)
			{
				lock_icon_.SetSprite("masek_icon_select");
			}
		}
		
		////////////////////////////////
		// privateメソッド
		////////////////////////////////
		protected override void onClick()
		{
			if( send_object_ != null )
			{
				// Improper (locked or equipped) pieces are ignored here as well as by their
				// disabled collider.
				if(improper_.activeSelf == false)
				{
					send_object_.SendMessage("_pushBattlePieceItem", this);
				}
			}
			else
			{
				Debug.LogError("***** send_object_ is null *****");
			}
		}
	}
}

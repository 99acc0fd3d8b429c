/*
 * One row of the recovery item list. setItem shows the item's icon, name and "×count", and with a
 * count of 0 shows the mask and disables tapping. Tapping a row stores the item as the window's
 * selection, plays the confirm sound, sets the window's event name to "Use" and closes the window.
 * RecoverItemSelectPopupState turns that event name into an FSM event.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.RecoverPopup
{
	public class RecoverItem : BaseItem<ItemData> 
	{
		[SerializeField]
		private ItemIcon icon_;

		[SerializeField]
		private GameObject mask_;

		[SerializeField]
		private BoxCollider2D collider_;

		//	アイテム名
		[SerializeField]
		private TextMesh item_name_;
		
		//	アイテム個数
		[SerializeField]
		private TextMesh item_count_;

		//	高さ幅
		[SerializeField]
		private int height_=300;

		private ItemData item_data_;

		public RecoverItem() {}

		/**
		 * 高さを返す
		 */
		public override int getHeight()
		{
			return height_;
		}

		/**
		 * アイテムデータを設定
		 */
		public override void setItem( ItemData in_item )
		{
			item_data_ = in_item;

			icon_.setItem( GameDef.PRIZE_TYPE_ITEM, item_data_.item_id );
			item_name_.text 	= item_data_.name;
			item_count_.text	= "×" + item_data_.num;

			bool is_owned = ( item_data_.num > 0 );
			mask_.SetActive(!is_owned);
			collider_.enabled = is_owned;

			var pos = transform.localPosition;
			pos.z = -1;		//　アイテムの高さ調整
			transform.localPosition = pos;
		}
		
		// リスト項目タッチ
		protected override void onClick()
		{
			_push();
		}
		
		// 追加ボタンを押した
		private void _push()
		{
			var window = Singleton<RecoverPopupMain>.instance.recover_popup_window_custom;
			window.select_item_data = item_data_;

			RecoverPopupMain main = Singleton<RecoverPopupMain>.instance;
			// The first clip plays only if at least two are configured, matching the other
			// recovery states that read index 1 for cancel.
			if( main.recover_se_list.Count >= 2 )
			{
				GameSystem.instance.audio_system.PlaySe( main.recover_se_list[0] );
			}

			window.fsm_event_name = "Use";
			window.Close();

		}

		//	AOTコンパイル対応
		private void _adoidanceAOTCompileError()
		{
			// Naming this generic instantiation lets ahead-of-time compilation include code for
			// it.
			List<KeyValuePair<ItemData , Transform>> key_value_array = new List<KeyValuePair<ItemData, Transform>>();
		}

	}
}

/*
 * A list row that shows one sellable ability card. setItem fills the icon, name, explanation and a
 * fixed rarity label from the card's ability. It disables the collider and shows the improper
 * overlay when the card is equipped, and mirrors the card's selection flag on the select marker. A
 * click sends the row to send_object_ through SendMessage using the configurable method name, but
 * only while the overlay is hidden.
 */
using System.Collections.Generic;

using UnityEngine;

using ellania.Sell;

namespace ellania
{
	public class AbilityItem : BaseItem<SellCardEntity>
	{
		[SerializeField] private ItemIcon icon_ = null;
		[SerializeField] private GameObject improper_ = null;
		[SerializeField] private GameObject select_ = null;
		[SerializeField] private TextMesh name_ = null;
		[SerializeField] private BoxText explanatory_ = null;
		[SerializeField] private TextMesh rarity_ = null;
		[SerializeField] private GameObject send_object_ = null;
		[SerializeField] private BoxCollider2D item_collider_ = null;
		[SerializeField] int height_ = 160;
		[SerializeField] string method_name_ = "_pushAbilityItem";
		
		/// <summary> 選択マーカー取得 </summary>
		public GameObject getSelectObject()
		{
			return select_;
		}

		SellCardEntity card_entity_ = null;

		/// <summary> カードデータ取得 </summary>
		public SellCardEntity getCardEntity()
		{
			return card_entity_;
		}

		bool is_lock_ = false;
		/// <summary> ロックされているか </summary>
		public bool isLock()
		{
			return is_lock_;
		}

		/// <summary> 縦幅を取得 </summary>
		public override int getHeight()
		{
			return height_;
		}

		/// <summary> 設定処理 </summary>
		public override void setItem(SellCardEntity in_item)
		{
			// The overlay is hidden first, and the collider re-enabled below, so a row set again
			// after showing an equipped card does not keep that state.
			improper_.SetActive(false);

			card_entity_ = in_item;
			PrizeData prize_data = new PrizeData();
			prize_data.type = GameDef.PRIZE_TYPE_ABILITY;
			prize_data.id = card_entity_.ability_.ability_id;
			icon_.setItem(prize_data);

			name_.text	= card_entity_.ability_.name;
			explanatory_.text	= card_entity_.ability_.text;
			rarity_.text	= "0";
			item_collider_.enabled = true;

			if(in_item.is_equip == true)
			{
				item_collider_.enabled = false;
				improper_.SetActive(true);
			}

			if(card_entity_.is_select == true)
			{
				select_.SetActive(true);
			}
			else
			{
				select_.SetActive(false);
			}
		}
		
		/// <summary> 押下処理 </summary>
		protected override void onClick()
		{
			if(send_object_ != null)
			{
				// The overlay's visibility also gates clicks, so equipped cards send nothing.
				if(!improper_.activeSelf) send_object_.SendMessage(method_name_, this);
			}
			else
			{
				Debug.LogError("***** AbilityItem::owner is null *****");
			}
		}

		void _adoidanceAOTCompileError()
		{
			var pair_list = new List<KeyValuePair<SellCardEntity, Transform>>();
		}
	}
}

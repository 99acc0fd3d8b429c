/*
 * List row for one ring shop item. It shows the item, its ring price and description, and grays
 * out the button when the player holds too few rings. On click it hands the entry to GashaMain and
 * sends the FSM an Exchange event.
 */
using UnityEngine;
using System.Collections;


namespace ellania.Gasha
{
	public class GashaRingItem : GashaBaseItem
	{
		[SerializeField] private TextMesh item_name_ = null;
		[SerializeField] private TextMesh item_num_ = null;
		[SerializeField] private TextMesh button_num_ = null;
		[SerializeField] private GraphicIcon item_icon_ = null;
		[SerializeField] private GraphicIcon ring_icon_ = null;
		[SerializeField] private BoxText item_text_ = null;
		[SerializeField] private int height_ = 100;

		private ShopItemData item_data_ = null;
		
		//----------------------------------------public

		public override int getHeight()
		{
			return height_;
		}

		public override void setItem( object in_item )
		{
			// A null argument keeps the stored entry, so the row can be redrawn with the same
			// data; item_data_ must then already be set.
			if( in_item != null ){ item_data_ = in_item as ShopItemData; }

			// Colliders are forced on first, so the price check below alone decides whether the
			// button stays usable.
			ComponentEnableController<BoxCollider2D>.setForcedEnableAll( gameObject, true );

			item_name_.text = item_data_.item_list[0].name;
			item_num_.text = "×" + item_data_.item_list[0].num.ToString();

			button_num_.text = item_data_.price.ToString();
			item_text_.text = item_data_.text;

			item_icon_.setItem( item_data_.item_list[0].id );
			ring_icon_.setItem( 13 );

			// The price is compared with GashaMain.ring_num, which setRingNum keeps current. For
			// example, a price of 30 with 20 rings held disables and grays the button.
			if( item_data_.price > Singleton<GashaMain>.instance.ring_num ){
				ui_item_.gameObject.GetComponent<BoxCollider2D>().enabled = false;
				ui_item_.gameObject.GetComponent<tk2dSprite>().color = Color.gray;
				button_num_.color = Color.gray;
			}
		}

		protected override void onClick()
		{
			Debug.Log( "onClick" );
			Singleton<GashaMain>.instance.playSe( "select" );
			// item_data is set before the event, so later steps such as GashaPopup.getMessage can
			// read this entry.
			Singleton<GashaMain>.instance.item_data = item_data_;
			Singleton<GashaMain>.instance.substate_controller.current_fsm.SendEvent( "Exchange" );
		}

		//----------------------------------------private

		private void _adoidanceAOTCompileError()
		{
			//AOTCompileで
			//ICollection`1[[UnityEngine.GameObject, UnityEngine.CoreModule, Version=0.0.0.0, Culture=neutral, PublicKeyToken=null]]で落ちるのを避ける
			//一番最初に突っ込ませておけば(使わなくても)落ちないみたい
			System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ShopItemData, Transform>> list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ShopItemData, Transform>>();
		}
	}
}

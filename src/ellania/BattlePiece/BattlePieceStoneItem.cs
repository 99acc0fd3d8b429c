/*
 * Shows one training material row and lets the player choose how many of it to spend. setItem
 * fills the icon and texts from a BattlepieceMaterialData and resets the count to zero. The plus
 * and minus handlers move the count within the stock and the 99 cap. _visibleCounter redraws the
 * count text, greys out or enables each button, then asks the training page to recalculate its
 * totals. getCalcGren gives the gold cost of the current count.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.BattlePiece
{
	/// <summary>
	/// 強化素材アイテム.
	/// </summary>
	public class BattlePieceStoneItem : BaseItem<BattlepieceMaterialData>
	{

		#region Member Variables

		[SerializeField]
		private ItemIcon item_icon_;
		[SerializeField]
		private TextMesh exp_number_, item_now_number_;
		[SerializeField]
		private TextMesh use_number;
		/// <summary>
		/// The parts of one button, switched together: the sprite colour shows its state, and the
		/// collider decides whether taps reach it.
		/// </summary>
		[System.Serializable]
		public class BattlePieceStoneButtonData
		{
			public tk2dUIItem		ui_item_;
			public tk2dSprite 		sprite_button_;
			public BoxCollider2D	collider_;
		}
		[SerializeField]
		private BattlePieceStoneButtonData		plus_button_;
		[SerializeField]
		private BattlePieceStoneButtonData		minus_button_;

		private BattlepieceMaterialData parts_data_;

		private const int USE_ITEM_MAX = 99;
		/// <summary>
		/// Count of this material chosen for use, kept between 0 and the lower of the stock and
		/// USE_ITEM_MAX.
		/// </summary>
		private int use_item_counter_;

		public int use_item_counter{ get { return use_item_counter_; } }
		#endregion

		public override int getHeight()
		{
			return 0;
		}
		
		public override void setItem( BattlepieceMaterialData in_item )
		{
			parts_data_ = in_item;
            item_icon_.setItem( GameDef.PRIZE_TYPE_ITEM, in_item.material_id );
			item_now_number_.text = in_item.material_num.ToString();
			exp_number_.text = "+" + in_item.material_value;
			// Because the count is reset here, reopening the page drops earlier choices; minus
			// starts disabled because nothing is chosen yet.
			use_number.text = "0個";
			use_item_counter_ = 0;

			// +ボタン操作性
			if( parts_data_.material_num > 0 )
			{
				plus_button_.sprite_button_.color = Color.white;
				plus_button_.collider_.enabled = true;

				minus_button_.sprite_button_.color = Color.gray;
				minus_button_.collider_.enabled = false;
			} else {
				plus_button_.sprite_button_.color = Color.gray;
				plus_button_.collider_.enabled = false;

				minus_button_.sprite_button_.color = Color.gray;
				minus_button_.collider_.enabled = false;
			}
		}
		/// <summary>
		/// 消費ゴールドを返す.
		/// </summary>
		/// <returns>The calc gren.</returns>
		public int getCalcGren(){
			// Example: 4 chosen at 50 gold each costs 200.
			return use_item_counter_ * parts_data_.material_consume_gold;
		}
		/// <summary>
		/// プラス操作.
		/// 一つ増やす.
		/// </summary>
		private void _pushPlus()
		{
			// The stock is checked first and the cap second, so with 150 in stock the count stops
			// at 99.
			if( use_item_counter_ < parts_data_.material_num )
			{
				BattlePieceMain.instance.playSe( "select" );
				use_item_counter_++;
				if( use_item_counter_ > USE_ITEM_MAX){
					use_item_counter_ = USE_ITEM_MAX;
				}

				_visibleCounter();                 // カウンター表示
			}
		}
		/// <summary>
		/// マイナス操作.
		/// 一つへらす.
		/// </summary>
		private void _pushMinus()
		{
			if( use_item_counter_ > 0 )
			{
				BattlePieceMain.instance.playSe( "select" );
				use_item_counter_--;

				_visibleCounter();                 // カウンター表示
			}
		}

		/// <summary>
		/// カウンター表示.
		/// </summary>
		private void _visibleCounter()
		{
			// The 99 cap is tested before the stock limit, so a count of 99 shows the red text
			// even when the stock is exactly 99. In that branch the minus button is left as it
			// was.
			if( use_item_counter_ == 0 )
			{
				use_number.text = "0個";

				// +ボタン操作性
				plus_button_.sprite_button_.color = Color.white;
				plus_button_.collider_.enabled = true;

				minus_button_.sprite_button_.color = Color.gray;
				minus_button_.collider_.enabled = false;
			} else if( use_item_counter_ == USE_ITEM_MAX ) {
				_updateUseNum( true );

				// +ボタン操作性
				plus_button_.sprite_button_.color = Color.gray;
				plus_button_.collider_.enabled = false;
			} else if( use_item_counter_ >= parts_data_.material_num ) {
				_updateUseNum();

				// +ボタン操作性
				plus_button_.sprite_button_.color = Color.gray;
				plus_button_.collider_.enabled = false;

				minus_button_.sprite_button_.color = Color.white;
				minus_button_.collider_.enabled = true;
			} else {
				_updateUseNum();

				// +ボタン操作性
                minus_button_.sprite_button_.color = Color.white;
				minus_button_.collider_.enabled = true;

				plus_button_.sprite_button_.color = Color.white;
				plus_button_.collider_.enabled = true;
			}
            // Every redraw makes BattlePieceTraining.calcUpdate sum the costs across all rows and
            // refresh the training button.
            BattlePieceMain.instance.battle_piece_top.piece_training.calcUpdate();
		}
		/// <summary>
		/// 使用数を反映.
		/// </summary>
		/// <param name="in_limit">リミットをいれるかどうか.</param>
		private void _updateUseNum( bool in_limit = false )
		{
			// in_limit wraps the text in a red color tag; it is passed only when the count reaches
			// the 99 cap.
			if( in_limit ){
				use_number.text = "<color=red>" + use_item_counter_ + "個使用</color>";
			} else {
				use_number.text = use_item_counter_ + "個使用";
			}
		}

		private void _adoidanceAOTCompileError()
		{
			List<KeyValuePair< BattlepieceMaterialData, Transform>> test = new List<KeyValuePair< BattlepieceMaterialData, Transform>>();
		}
	}
}

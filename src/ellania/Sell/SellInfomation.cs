/*
 * Sums sale totals for the sell screen and displays them. Each of the three set methods clears the
 * totals and ID list, adds each entry's sell price, ring value and ID, updates the sell, ring and
 * count numbers, turns the count red at 100 or more, and greys out and disables the sell button
 * when the list is empty. getCharacterIdList returns the collected IDs, which SellListHolder saves
 * when leaving for the detail scene.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Sell
{
	public class SellInfomation : MonoBehaviour
	{
		[SerializeField]
		SpriteNumber sell_object_;

		[SerializeField]
		SpriteNumber ring_object_;

		[SerializeField]
		SpriteNumber count_object_;

		[SerializeField]
		tk2dSprite sell_button_sprite_;

		int sell_;
		int ring_;
		/// <summary>
		/// Indexed by rarity; setAbilityInfomation reads entry 0, so abilities add no ring value.
		/// </summary>
		int[] ring_rarity = {0,0,0,3,10,20,30};
		List<long> character_id_list_ = new List<long>();
		public int sell { get { return sell_; } }
		public int ring { get { return ring_; } }
		public long[] getCharacterIdList()
		{
			// Copies into a new array, so changes to the result do not reach the stored list.
			long[] result = new long[character_id_list_.Count];
			int count = 0;
			foreach(var id in character_id_list_)
			{
				result[count] = id;
				++count;
			}
			
			return result;
		}

		public void setInfomation(List<ListCharacterData> in_sell_list)
		{
			_infomationInit();
			
			foreach(var entity in in_sell_list)
			{
				sell_ += entity.card_entity.base_.sell_price;
				// Only entries with character data add ring value; the rest still count toward
				// price and IDs.
				if(entity.card_entity.chara_ != null) {
					ring_ += getRingPrice(entity.card_entity);
				}
				character_id_list_.Add(entity.card_entity.base_.card_id);
			}
			
			sell_object_.number = sell_;
			ring_object_.number = ring_;
			count_object_.number = in_sell_list.Count;
			
			// 100 matches the selection cap in SellListHolder, so a red count marks a full
			// selection.
			if(in_sell_list.Count >= 100) {
				count_object_.color = Color.red;
			}
			else {
				count_object_.color =  new Color(255.0f,255.0f,120.0f);
			}
			
			// An empty list disables the sell button's collider, so a sale of nothing cannot be
			// started.
			if(in_sell_list.Count <= 0){
				sell_button_sprite_.color = Color.gray;
				sell_button_sprite_.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			}
			else{
				sell_button_sprite_.color = Color.white;
				sell_button_sprite_.gameObject.GetComponent<BoxCollider2D>().enabled = true;
			}
		}

		public void setAbilityInfomation(List<SellCardEntity> sell_card_entity)
		{
			_infomationInit();
		
			foreach( var entity in sell_card_entity )
			{
				sell_ += entity.base_.sell_price;
				ring_ += ring_rarity[0];
				character_id_list_.Add(entity.base_.card_id);
			}
			
			sell_object_.number = sell_;
			ring_object_.number = ring_;
			count_object_.number = sell_card_entity.Count;
			
			if(sell_card_entity.Count >= 100) {
				count_object_.color = Color.red;
			}
			else {
				count_object_.color =  new Color(255.0f,255.0f,120.0f);
			}

			if(sell_card_entity.Count <= 0){
				sell_button_sprite_.color = Color.gray;
				sell_button_sprite_.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			}
			else{
				sell_button_sprite_.color = Color.white;
				sell_button_sprite_.gameObject.GetComponent<BoxCollider2D>().enabled = true;
			}
		}
		
		public void setBattlePieceInfomation( List<BattlePieceCustomData> sell_piece_data )
		{
			_infomationInit();
			
			foreach( var piece in sell_piece_data )
			{
				sell_ += piece.base_.sell_price;
				ring_ += piece.base_.sell_ring;
				// For battle pieces the list holds base IDs rather than card IDs.
				character_id_list_.Add(piece.base_.base_id);
			}
			
			sell_object_.number = sell_;
			ring_object_.number = ring_;
			count_object_.number = sell_piece_data.Count;
			
			if(sell_piece_data.Count >= 100) {
				count_object_.color = Color.red;
			}
			else {
				count_object_.color =  new Color(255.0f,255.0f,120.0f);
			}
			
			if(sell_piece_data.Count <= 0){
				sell_button_sprite_.color = Color.gray;
				sell_button_sprite_.gameObject.GetComponent<BoxCollider2D>().enabled = false;
			}
			else{
				sell_button_sprite_.color = Color.white;
				sell_button_sprite_.gameObject.GetComponent<BoxCollider2D>().enabled = true;
			}
		}
		
		/// <summary>
		/// Called first by each set method so totals never carry over between recalculations.
		/// </summary>
		void _infomationInit()
		{
			sell_ = 0;
			ring_ = 0;
			character_id_list_.Clear();
		}
		
		int getRingPrice(CardEntity cardEntity)
		{
			int result = cardEntity.base_.sell_ring;
			
			return result;
		}
	}
}

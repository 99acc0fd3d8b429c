/*
 * Receives SendMessage calls by method name and re-raises them as events: select_item raises
 * select for a shop item, and selece_maria_peace raises maria_select. When an event has no
 * subscribers, nothing happens.
 */
using UnityEngine;

namespace ellania.Shop
{
	public class ShopItemEventListner : MonoBehaviour 
	{
		public event ItemEvent			select;
		public event MariaPeaceEvent	maria_select;
		

		
		private void select_item( global::ShopItemData in_data )
		{
			_select( in_data );
		}
		
		private void _select( global::ShopItemData in_data )
		{
			
			
			if( select != null )
			{
				select( in_data );
			}
		}


		private void selece_maria_peace( CpProductData in_data )
		{
			select_maria( in_data );
		}
		
		private void select_maria( CpProductData in_data )
		{
			if( maria_select != null )
			{
				maria_select( in_data );
			}
		}
	}
}

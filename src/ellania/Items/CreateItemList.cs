/*
 * A list of item rows that looks up an item's name or description in the master storage by item
 * id.
 */
using UnityEngine;

namespace ellania.Items
{
	public class CreateItemList : BaseList<ItemData>
	{
		public	string	getItemName( int in_item_id )
		{
			return GameSystem.master_storage.getItem( in_item_id ).name;
		}

		public	string	getItemDescription( int in_item_id )
		{
			return GameSystem.master_storage.getItem( in_item_id ).text;
		}
	}
}

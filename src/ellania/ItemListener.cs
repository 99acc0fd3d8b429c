/*
 * Relays an item row's use-button press, received as _pushItemItem, to send_object_ as
 * _pushItemButton.
 */
using UnityEngine;

namespace ellania
{
	public class ItemListener : MonoBehaviour
	{
		[SerializeField] private GameObject send_object_ = null;

		/// <summary> Itemの使用ボタンが押された時 </summary>
		void _pushItemItem(ItemItem in_item_item)
		{
			send_object_.SendMessage("_pushItemButton", in_item_item);
		}
	}
}

/*
 * Holds the card list's scroll value; CardListHolder stores it as prev_param when it opens
 * character info.
 */
using UnityEngine;

namespace ellania.CardList
{
	public class CardListData
	{
		public float scroll_value_;
	}

}  // namespace ellania.CardList

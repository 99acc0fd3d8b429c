/*
 * Flips the sort arrow vertically when the order is descending and leaves it upright otherwise.
 */
using UnityEngine;

namespace ellania
{
	public class CharacterListSortOrderButton : MonoBehaviour
	{
		[SerializeField] private tk2dSprite arrow_ = null;
		
		public void setSortOrder( SortOrder in_sort_order ) {
			arrow_.FlipY = (in_sort_order == SortOrder.Descending) ? true : false ;

		}
	}
}

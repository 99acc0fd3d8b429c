/*
 * A list of ItemData rows with no behaviour beyond its base class.
 */
using UnityEngine;

namespace ellania
{
	public class ItemList : BaseList<ItemData>
	{
	}
}

/*
 * PrizeData list for next login bonus rows, using BaseList unchanged.
 */
using UnityEngine;

namespace ellania.Home
{
	public class NextLoginBonusList : BaseList<PrizeData>
	{
	}
}

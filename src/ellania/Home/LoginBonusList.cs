/*
 * PrizeData list for login bonus rows; all its behavior comes from BaseList.
 */
using UnityEngine;

namespace ellania.Home
{
	public class LoginBonusList : BaseList<PrizeData>
	{
	}
}

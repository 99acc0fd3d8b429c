/*
 * Records which friend list a page shows, defaulting to the follow list.
 */
using UnityEngine;

namespace ellania.Friend
{
	public class FriendPageData
	{
		public ListType type = ListType.kFollow;
	}
}

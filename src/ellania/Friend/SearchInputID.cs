/*
 * A mutable holder for the ID text last shown by SearchIDTop, shared by reference.
 */
using UnityEngine;

namespace ellania.Friend
{
	public class SearchInputID{
		public string input_search_id_ = string.Empty;
	}
}

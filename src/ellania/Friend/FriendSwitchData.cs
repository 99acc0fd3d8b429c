/*
 * Scene parameter for the friend screen; FriendCreateListState reads and clears scroll_value_.
 */
namespace ellania.Friend 
{
public class FriendSwitchData {
	public ListType page_name = ListType.kFollower;
	public int prev_user_id_ = 0;
	public string input_search_id_ = string.Empty;
	public float scroll_value_ = 0;
	public static ListType preve_type_ = ListType.kFollower;
}
}

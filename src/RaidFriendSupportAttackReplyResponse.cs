/// <summary>
/// Receives the RaidFriendSupportAttackReply reply into friend_name_list and three integer
/// counters. The array starts null and the counters start at 0. If the parser throws before filling
/// a member, that member keeps its initial value, so readers should check friend_name_list for
/// null. ParseResponse drives
/// ServerResponseParseHelper.ParseClass_RaidFriendSupportAttackReplyResponse step by step and
/// yields after each step. It passes any exception to SetException and ends.
/// </summary>
public class RaidFriendSupportAttackReplyResponse : ServerWebResponse
{
	// RaidFriendSupportAttackReply

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RaidFriendSupportAttackReplyResponse()
    {
        this.friend_name_list = null;
        this.support_attack_count = 0;
        this.reward_item_unit = 0;
        this.total_item_count = 0;
        this.__type = "RaidFriendSupportAttackReply";
    }

    public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator ie = ServerResponseParseHelper.ParseClass_RaidFriendSupportAttackReplyResponse(dictionary, this);
        while (true)
        {
            try
            {
                if (!ie.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception e)
            {
                this.SetException(e);
                break;
            }
            yield return ie;
        }
        yield break;
    }

	// response member variables.
    public string[] friend_name_list;
    public int support_attack_count;
    public int reward_item_unit;
    public int total_item_count;
}

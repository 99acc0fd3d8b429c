/// <summary>
/// Receives the RaidGetReward reply: three coin counts, helper_list, defeat_count and three is_
/// fields. The is_ fields are held as ints rather than bools, and every scalar starts at 0.
/// helper_list starts null and stays null unless the parser assigns it, including when parsing
/// stops early. ParseResponse steps ServerResponseParseHelper.ParseClass_RaidGetRewardResponse with
/// MoveNext and yields between steps. An exception from a step goes to SetException and ends the
/// loop.
/// </summary>
public class RaidGetRewardResponse : ServerWebResponse
{
	// RaidGetReward

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RaidGetRewardResponse()
    {
        this.owner_reward_coin_event_num = 0;
        this.entry_reward_coin_event_num = 0;
        this.total_coin_event_num = 0;
        this.helper_list = null;
        this.defeat_count = 0;
        this.is_get_owner_defeat_reward = 0;
        this.is_get_helper_defeat_reward = 0;
        this.is_appear_raid_boss = 0;
        this.__type = "RaidGetReward";
    }

    public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator ie = ServerResponseParseHelper.ParseClass_RaidGetRewardResponse(dictionary, this);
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
    public int owner_reward_coin_event_num;
    public int entry_reward_coin_event_num;
    public int total_coin_event_num;
    public RaidHelperData[] helper_list;
    public int defeat_count;
    public int is_get_owner_defeat_reward;
    public int is_get_helper_defeat_reward;
    public int is_appear_raid_boss;
}

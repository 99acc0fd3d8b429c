/// <summary>
/// Receives the RaidList reply. event_info is created up front as a new RaidEventInfo, so it is
/// non-null even if parsing fails before reaching it. raid_boss_list starts null. The three int
/// fields start at 0, and is_enable_support_attack is an int, not a bool. ParseResponse advances
/// ServerResponseParseHelper.ParseClass_RaidListResponse one step at a time, yields after each
/// step, and on an exception calls SetException and stops.
/// </summary>
public class RaidListResponse : ServerWebResponse
{
	// RaidList

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RaidListResponse()
    {
        this.event_info = new RaidEventInfo();
        this.raid_boss_list = null;
        this.defeat_count = 0;
        this.next_reward_count = 0;
        this.is_enable_support_attack = 0;
        this.__type = "RaidList";
    }

    public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator ie = ServerResponseParseHelper.ParseClass_RaidListResponse(dictionary, this);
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
    public RaidEventInfo event_info;
    public RaidBossData[] raid_boss_list;
    public int defeat_count;
    public int next_reward_count;
    public int is_enable_support_attack;
}

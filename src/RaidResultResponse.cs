/// <summary>
/// Receives the RaidResult reply. The four add_ counts start at 0. party, friend, user_data_before
/// and user_data_after are created as empty objects, so they are non-null before parsing. The two
/// UserData members hold the user parameters before and after the battle as separate instances.
/// card_before, card_after and the three drop_ arrays start null and stay null unless the parser
/// assigns them. ParseResponse steps ServerResponseParseHelper.ParseClass_RaidResultResponse with
/// MoveNext and yields each step. It records any exception through SetException and stops.
/// </summary>
public class RaidResultResponse : ServerWebResponse
{
	// RaidResult

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RaidResultResponse()
    {
        this.add_exp = 0;
        this.add_card_exp = 0;
        this.add_friendship_exp = 0;
        this.add_gold = 0;
        this.party = new PartyData();
        this.friend = new FriendData();
        this.user_data_before = new UserData();
        this.user_data_after = new UserData();
        this.card_before = null;
        this.card_after = null;
        this.drop_card_list = null;
        this.drop_battlepiece_list = null;
        this.drop_prize_list = null;
        this.__type = "RaidResult";
    }

    public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator ie = ServerResponseParseHelper.ParseClass_RaidResultResponse(dictionary, this);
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
    public int add_exp;
    public int add_card_exp;
    public int add_friendship_exp;
    public int add_gold;
    public PartyData party;
    public FriendData friend;
    /// <summary>ユーザーパラメータ</summary>
    public UserData user_data_before;
    /// <summary>ユーザーパラメータ</summary>
    public UserData user_data_after;
    public CardData[] card_before;
    public CardData[] card_after;
    public CardData[] drop_card_list;
    public BattlepieceData[] drop_battlepiece_list;
    public PrizeData[] drop_prize_list;
}

/// <summary>
/// Builds the request to RaidGetReward.do that sends raid_boss_id. The id is a long, so values
/// above the int range, such as 5000000000, pass through ToString intact as "5000000000". The
/// private constructor leaves Create as the only factory, and the constructor wires RequestFactory
/// and the static ResponseFactory into the base delegates. RequestFactory supplies the plain
/// NetworkContext.baseURL. RequestFactory_Common appends the endpoint, adds the single field, and
/// marks the request as needing a session on SERVER_TYPE.SIM.
/// </summary>
public class RaidGetRewardRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    private RaidGetRewardRequest (long raid_boss_id)
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(RaidGetRewardRequest.ResponseFactory);
        this.raid_boss_id = raid_boss_id;
    }

    static public RaidGetRewardRequest Create(long raid_boss_id)
    {
        return new RaidGetRewardRequest(raid_boss_id);
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string url = stBaseURL + "RaidGetReward.do";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        // パラメータ格納
        form.AddField("raid_boss_id", this.raid_boss_id.ToString());

        ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "RaidGetReward", funcs);

        request.sessionExist = true;
        request.ServerType = SERVER_TYPE.SIM;
        return request;
    }

    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }

    static public ServerWebResponse ResponseFactory()
    {
        return new RaidGetRewardResponse();
    }

	// method member variables.
    public long raid_boss_id;
}

/// <summary>
/// Builds the request to RaidResult.do that carries three values: result, raid_boss_id and damage.
/// They are added to the form in that order, each as a decimal string. For example, Create(1,
/// 12345, 800) produces the fields result="1", raid_boss_id="12345" and damage="800". The private
/// constructor makes Create the only factory; it stores the three values and registers
/// RequestFactory and the static ResponseFactory with the base class. RequestFactory uses the plain
/// NetworkContext.baseURL. RequestFactory_Common marks the request as session-bound on
/// SERVER_TYPE.SIM. The public fields are read at build time, so edits made after Create are sent.
/// </summary>
public class RaidResultRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    private RaidResultRequest (int result, long raid_boss_id, int damage)
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(RaidResultRequest.ResponseFactory);
        this.result = result;
        this.raid_boss_id = raid_boss_id;
        this.damage = damage;
    }

    static public RaidResultRequest Create(int result, long raid_boss_id, int damage)
    {
        return new RaidResultRequest(result, raid_boss_id, damage);
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string url = stBaseURL + "RaidResult.do";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        // パラメータ格納
        form.AddField("result", this.result.ToString());
        form.AddField("raid_boss_id", this.raid_boss_id.ToString());
        form.AddField("damage", this.damage.ToString());

        ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "RaidResult", funcs);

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
        return new RaidResultResponse();
    }

	// method member variables.
    public int result;
    public long raid_boss_id;
    public int damage;
}

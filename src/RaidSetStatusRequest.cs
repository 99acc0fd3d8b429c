/// <summary>
/// Builds the request to RaidSetStatus.do that carries two integers, limit_type and limit_select.
/// They are added in that order as decimal strings, so Create(2, 5) sends limit_type="2" and
/// limit_select="5". Because the constructor is private, Create is the only factory; the
/// constructor stores both values and wires RequestFactory and the static ResponseFactory into the
/// base delegates. RequestFactory passes NetworkContext.baseURL unchanged to RequestFactory_Common.
/// That method adds the fields and marks the request as session-bound on SERVER_TYPE.SIM. The
/// public fields are read when the form is built, not when Create runs.
/// </summary>
public class RaidSetStatusRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    private RaidSetStatusRequest (int limit_type, int limit_select)
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(RaidSetStatusRequest.ResponseFactory);
        this.limit_type = limit_type;
        this.limit_select = limit_select;
    }

    static public RaidSetStatusRequest Create(int limit_type, int limit_select)
    {
        return new RaidSetStatusRequest(limit_type, limit_select);
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string url = stBaseURL + "RaidSetStatus.do";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        // パラメータ格納
        form.AddField("limit_type", this.limit_type.ToString());
        form.AddField("limit_select", this.limit_select.ToString());

        ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "RaidSetStatus", funcs);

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
        return new RaidSetStatusResponse();
    }

	// method member variables.
    public int limit_type;
    public int limit_select;
}

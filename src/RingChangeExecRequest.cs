/// <summary>
/// Builds the request to RingChangeExec.do that sends one integer, ring_id, as a decimal string: 7
/// becomes "7". Create is the only factory because the constructor is private. The constructor
/// stores the id and wires RequestFactory and the static ResponseFactory into the base class's
/// delegates. RequestFactory uses NetworkContext.baseURL unchanged. RequestFactory_Common appends
/// the endpoint, adds the field, and marks the request as session-bound on SERVER_TYPE.SIM. ring_id
/// is a public field read at build time, so assigning it after Create changes what is sent.
/// </summary>
public class RingChangeExecRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    private RingChangeExecRequest (int ring_id)
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(RingChangeExecRequest.ResponseFactory);
        this.ring_id = ring_id;
    }

    static public RingChangeExecRequest Create(int ring_id)
    {
        return new RingChangeExecRequest(ring_id);
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string url = stBaseURL + "RingChangeExec.do";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        // パラメータ格納
        form.AddField("ring_id", this.ring_id.ToString());

        ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "RingChangeExec", funcs);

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
        return new RingChangeExecResponse();
    }

	// method member variables.
    public int ring_id;
}

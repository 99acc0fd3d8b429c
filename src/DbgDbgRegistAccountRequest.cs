/// <summary>
/// Builds the form request to dbg/DbgRegistAccount.do that sends the dbg_account string exactly as
/// stored, with no conversion. The private constructor means instances come only from Create, which
/// wires RequestFactory and the static ResponseFactory into the base class's delegates. Unlike the
/// session-bound requests here, RequestFactory_Common sets sessionExist to false. RequestFactory
/// also replaces every "http:" in NetworkContext.baseURL with "https:" before appending the
/// endpoint. A base that already starts with "https:" is left unchanged, and because the
/// replacement is case-sensitive, "HTTP:" is not changed either.
/// </summary>
public class DbgDbgRegistAccountRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    private DbgDbgRegistAccountRequest (string dbg_account)
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(DbgDbgRegistAccountRequest.ResponseFactory);
        this.dbg_account = dbg_account;
    }

    static public DbgDbgRegistAccountRequest Create(string dbg_account)
    {
        return new DbgDbgRegistAccountRequest(dbg_account);
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string url = stBaseURL + "dbg/DbgRegistAccount.do";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        // パラメータ格納
        form.AddField("dbg_account", this.dbg_account);

        ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "DbgDbgRegistAccount", funcs);

        request.sessionExist = false;
        request.ServerType = SERVER_TYPE.SIM;
        return request;
    }

    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL.Replace("http:", "https:"));
    }

    static public ServerWebResponse ResponseFactory()
    {
        return new DbgDbgRegistAccountResponse();
    }

	// method member variables.
    public string dbg_account;
}

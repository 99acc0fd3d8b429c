/// <summary>
/// Builds the request to RegistAccount.do that sends the uuid string unchanged and platform as a
/// decimal string, so Create("abc", 2) yields uuid="abc" and platform="2". sessionExist is false
/// here. RequestFactory replaces every "http:" in NetworkContext.baseURL with "https:" before the
/// endpoint is appended. That replacement is case-sensitive and leaves a base that already starts
/// with "https:" unchanged. Create is the only factory because the constructor is private. The
/// constructor registers RequestFactory and the static ResponseFactory with the base class.
/// </summary>
public class RegistAccountRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    private RegistAccountRequest (string uuid, int platform)
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(RegistAccountRequest.ResponseFactory);
        this.uuid = uuid;
        this.platform = platform;
    }

    static public RegistAccountRequest Create(string uuid, int platform)
    {
        return new RegistAccountRequest(uuid, platform);
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string url = stBaseURL + "RegistAccount.do";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        // パラメータ格納
        form.AddField("uuid", this.uuid);
        form.AddField("platform", this.platform.ToString());

        ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "RegistAccount", funcs);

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
        return new RegistAccountResponse();
    }

	// method member variables.
    public string uuid;
    public int platform;
}

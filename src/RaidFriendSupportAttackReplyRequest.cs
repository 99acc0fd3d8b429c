/// <summary>
/// Builds a request to RaidFriendSupportAttackReply.do that takes no arguments: the WWWForm is
/// created, but no field is added to it. Create is the only entry point because the constructor is
/// private. The constructor registers RequestFactory and the static ResponseFactory with the base
/// class. RequestFactory uses NetworkContext.baseURL unchanged. RequestFactory_Common marks the
/// request as session-bound on SERVER_TYPE.SIM and tags it "RaidFriendSupportAttackReply". With no
/// stored state, every instance yields an identical request apart from the delegates and handlers
/// passed in.
/// </summary>
public class RaidFriendSupportAttackReplyRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    private RaidFriendSupportAttackReplyRequest()
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(RaidFriendSupportAttackReplyRequest.ResponseFactory);
    }

    static public RaidFriendSupportAttackReplyRequest Create()
    {
        return new RaidFriendSupportAttackReplyRequest();
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string url = stBaseURL + "RaidFriendSupportAttackReply.do";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "RaidFriendSupportAttackReply", funcs);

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
        return new RaidFriendSupportAttackReplyResponse();
    }
}

/// <summary>
/// Builds the form request to CardExtend.do that sends one integer, shopitem_id. The constructor is
/// private, so Create is the only way to get an instance. It stores the id and registers
/// RequestFactory and the static ResponseFactory as the base class's factory delegates.
/// RequestFactory passes NetworkContext.baseURL to RequestFactory_Common. That method appends the
/// endpoint, writes the id as a decimal string (42 becomes "42"), and marks the request as
/// session-bound on SERVER_TYPE.SIM. The public field is read when the form is built, not in
/// Create, so a later change still reaches the form.
/// </summary>
public class CardExtendRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    private CardExtendRequest (int shopitem_id)
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(CardExtendRequest.ResponseFactory);
        this.shopitem_id = shopitem_id;
    }

    static public CardExtendRequest Create(int shopitem_id)
    {
        return new CardExtendRequest(shopitem_id);
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string url = stBaseURL + "CardExtend.do";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        // パラメータ格納
        form.AddField("shopitem_id", this.shopitem_id.ToString());

        ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "CardExtend", funcs);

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
        return new CardExtendResponse();
    }

	// method member variables.
    public int shopitem_id;
}

/*
 * Builds the request for TournamentUnfinishedBattle.do, which carries no parameters. The private
 * constructor hooks RequestFactory and ResponseFactory into the base class delegates, so Create is
 * the only public entry. RequestFactory passes NetworkContext.baseURL to RequestFactory_Common.
 * That method posts an empty WWWForm, sets sessionExist and the SIM server type, and tags the
 * request with the name TournamentUnfinishedBattle.
 */
using UnityEngine;
public class TournamentUnfinishedBattleRequest : ServerWebRequestFunctions
{

    private TournamentUnfinishedBattleRequest()
        : base()
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
    }

    public static TournamentUnfinishedBattleRequest Create()
    {
        return new TournamentUnfinishedBattleRequest();
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエスト用URLを設定
        var url = stBaseURL + "TournamentUnfinishedBattle.do";
        // リクエストを作る
        var form = new WWWForm();
        var req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate,
                                                                            errmsgHandler, errmsgHandlerFatal,
                                                                            "TournamentUnfinishedBattle", funcs);
        req.sessionExist = true;
        req.ServerType = SERVER_TYPE.SIM;
        return req;
    }
    /// <summary>
    /// The base URL is joined by plain string concatenation, so it must end with the separator the
    /// endpoint path needs.
    /// </summary>
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }

    // レスポンス用ハンドラ
    public static ServerWebResponse ResponseFactory()
    {
        // Each call makes a new response object, so one reply never reuses another reply's parsed
        // data.
        return new TournamentUnfinishedBattleResponse();	// アプリ側のレスポンス形式を指定
    }

}

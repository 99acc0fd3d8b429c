/*
 * Builds the request for the TournamentReward.do endpoint from a tournament id and a round number.
 * Create is the only way in, since the constructor is private. The constructor stores both values
 * and registers RequestFactory and ResponseFactory as the delegates of the
 * ServerWebRequestFunctions base. RequestFactory supplies NetworkContext.baseURL and defers to
 * RequestFactory_Common, which writes both numbers into a WWWForm and wraps it in a
 * ServerWebRequest. ResponseFactory hands back a fresh TournamentRewardResponse to parse the reply
 * into.
 */
using UnityEngine;
public class TournamentRewardRequest : ServerWebRequestFunctions
{
    public int tournament_id;
    public int round_no;

    private TournamentRewardRequest(int tournament_id, int round_no)
        : base()
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
        this.tournament_id = tournament_id;
        this.round_no = round_no;
    }

    public static TournamentRewardRequest Create(int tournament_id,int round_no)
    {
        return new TournamentRewardRequest(tournament_id, round_no);
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        // リクエスト用URLを設定
        var url = stBaseURL + "TournamentReward.do";
        // リクエストを作る
        var form = new WWWForm();
        // Both ints are sent as decimal text; for example, tournament_id 12 and round_no 3 become
        // the field values "12" and "3".
        form.AddField("tournament_id", this.tournament_id.ToString());
        form.AddField("round_no", this.round_no.ToString());
        var req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, 
        																	errmsgHandler, errmsgHandlerFatal,
        																	"TournamentReward", funcs);
        req.sessionExist = true;
        req.ServerType = SERVER_TYPE.SIM;
        return req;
    }
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        // The base URL is joined to the endpoint by plain concatenation, so it must already end
        // with whatever separator the path needs.
        return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }

    // レスポンス用ハンドラ
    public static ServerWebResponse ResponseFactory()
    {
        return new TournamentRewardResponse();	// アプリ側のレスポンス形式を指定
    }

}

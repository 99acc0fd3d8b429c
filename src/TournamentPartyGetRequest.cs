/*
 * Builds the TournamentPartyGet request, which has no parameters. The constructor wires the
 * request and response factory delegates. RequestFactory_Common posts an empty form to
 * "TournamentPartyGet.do" under the given base, and ResponseFactory supplies the
 * TournamentPartyGetResponse.
 */
using UnityEngine;


public class TournamentPartyGetRequest: ServerWebRequestFunctions
{
	//リクエストコンストラクタ
	private TournamentPartyGetRequest()
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = TournamentPartyGetRequest.ResponseFactory;
	}

	//生成メソッド
	public static TournamentPartyGetRequest Create()
	{
		return new TournamentPartyGetRequest();
	}

    //共通リクエスト作成処理
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "TournamentPartyGet.do";
		// No fields are added; the request is identified only by its endpoint and the name passed
		// to ServerWebRequest.
		WWWForm form = new WWWForm();

		// リクエスト作成
		ServerWebRequest req =new ServerWebRequest(
			stURL
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, "TournamentPartyGet", funcs
			);

		//セッションID確認フラグ
		req.sessionExist = true;

		//リクエスト接続先種別
		req.ServerType = SERVER_TYPE.SIM;

		return req;
	}

	//リクエスト作成処理
    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
		// Uses NetworkContext.baseURL at the moment the delegate runs, so a base changed after
		// Create is still picked up.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

    //レスポンス作成処理
    public static ServerWebResponse ResponseFactory()
	{
		return new TournamentPartyGetResponse();
	}
}

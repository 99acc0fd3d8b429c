/*
 * Builds the TournamentBattleHistory request for one tournament. Create stores tournament_id, and
 * the constructor wires the request and response factory delegates. RequestFactory_Common posts
 * the id as decimal text to "TournamentBattleHistory.do" under the given base; for example, 7 is
 * posted as "7".
 */
using UnityEngine;
using System;


public class TournamentBattleHistoryRequest: ServerWebRequestFunctions
{
	//リクエストメンバー変数
	//	Int32	tournament_id
	public int tournament_id;


	//リクエストコンストラクタ
	private TournamentBattleHistoryRequest( int tournament_id)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		// ResponseFactory is static and returns a new TournamentBattleHistoryResponse on every
		// call, so no response object is shared between requests.
		this.RespFactoryDelegate = TournamentBattleHistoryRequest.ResponseFactory;
		//リクエストメンバー変数初期化
		this.tournament_id = tournament_id;
	}

	//生成メソッド
	public static TournamentBattleHistoryRequest Create(int tournament_id)
	{
		return new TournamentBattleHistoryRequest(tournament_id);
	}

    //共通リクエスト作成処理
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The endpoint, the name passed to ServerWebRequest and the response's __type all use
		// TournamentBattleHistory.
		string stURL = stBaseURL + "TournamentBattleHistory.do";
		WWWForm form = new WWWForm();

		// アクセスコードの作成
		form.AddField("tournament_id", this.tournament_id.ToString());


		// リクエスト作成
		ServerWebRequest req =new ServerWebRequest(
			stURL
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, "TournamentBattleHistory", funcs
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
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

    //レスポンス作成処理
    public static ServerWebResponse ResponseFactory()
	{
		return new TournamentBattleHistoryResponse();
	}
}

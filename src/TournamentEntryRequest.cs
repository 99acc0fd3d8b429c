/*
 * Builds the TournamentEntry request. Create stores tournament_id and is_reentry, and the
 * constructor wires the factory delegates. RequestFactory_Common posts both as decimal text to
 * "TournamentEntry.do", and ResponseFactory supplies the data-less TournamentEntryResponse.
 */
using UnityEngine;
using System;


public class TournamentEntryRequest: ServerWebRequestFunctions
{
	//リクエストメンバー変数
	//	Int32	tournament_id
	public int tournament_id;
	//	Int32	is_reentry
	public int is_reentry;


	//リクエストコンストラクタ
	private TournamentEntryRequest( int tournament_id,  int is_reentry)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = TournamentEntryRequest.ResponseFactory;
		//リクエストメンバー変数初期化
		this.tournament_id = tournament_id;
		this.is_reentry = is_reentry;
	}

	//生成メソッド
	public static TournamentEntryRequest Create(int tournament_id,  int is_reentry)
	{
		// Both parameters are int and positional, so swapping them still compiles.
		return new TournamentEntryRequest(tournament_id, is_reentry);
	}

    //共通リクエスト作成処理
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "TournamentEntry.do";
		WWWForm form = new WWWForm();

		// アクセスコードの作成
		form.AddField("tournament_id", this.tournament_id.ToString());
		// is_reentry is an int, not a bool; the code does not limit it to 0 or 1, and any value,
		// such as 2, is posted as "2".
		form.AddField("is_reentry", this.is_reentry.ToString());


		// リクエスト作成
		ServerWebRequest req =new ServerWebRequest(
			stURL
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, "TournamentEntry", funcs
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
		return new TournamentEntryResponse();
	}
}

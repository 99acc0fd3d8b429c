/*
 * Builds the TournamentBattle request for one round of a tournament. Create stores tournament_id
 * and round_no, and the constructor wires the factory delegates. RequestFactory_Common posts both
 * values to "TournamentBattle.do", and ResponseFactory gives the TournamentBattleResponse that
 * receives the battle id.
 */
using UnityEngine;
using System;


public class TournamentBattleRequest: ServerWebRequestFunctions
{
	//リクエストメンバー変数
	//	Int32	tournament_id
	public int tournament_id;
	//	Int32	round_no
	public int round_no;


	//リクエストコンストラクタ
	private TournamentBattleRequest( int tournament_id,  int round_no)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = TournamentBattleRequest.ResponseFactory;
		//リクエストメンバー変数初期化
		this.tournament_id = tournament_id;
		this.round_no = round_no;
	}

	//生成メソッド
	public static TournamentBattleRequest Create(int tournament_id,  int round_no)
	{
		// Both parameters are int, so passing them in swapped order still compiles and posts the
		// wrong values.
		return new TournamentBattleRequest(tournament_id, round_no);
	}

    //共通リクエスト作成処理
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "TournamentBattle.do";
		WWWForm form = new WWWForm();

		// アクセスコードの作成
		form.AddField("tournament_id", this.tournament_id.ToString());
		// The fields are added in order tournament_id, then round_no; for example, Create(3, 2)
		// posts tournament_id=3 and round_no=2.
		form.AddField("round_no", this.round_no.ToString());


		// リクエスト作成
		ServerWebRequest req =new ServerWebRequest(
			stURL
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, "TournamentBattle", funcs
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
		return new TournamentBattleResponse();
	}
}

/*
 * Builds the request that reports a tournament battle's outcome. Create takes the battle id,
 * result, turn count, alive count and a log string, and the constructor copies them into public
 * fields. RequestFactory_Common posts all five to "TournamentBattleResult.do", with numbers as
 * decimal text and the log as given. ResponseFactory supplies a TournamentBattleResultResponse
 * that carries no data fields.
 */
using UnityEngine;
using System;


public class TournamentBattleResultRequest: ServerWebRequestFunctions
{
	//リクエストメンバー変数
	//	Int64	tournament_battle_id
	public long tournament_battle_id;
	//	Int32	result
	public int result;
	//	Int32	turn_num
	public int turn_num;
	//	Int32	alive_num
	public int alive_num;
	//	String	battle_log
	public string battle_log;


	//リクエストコンストラクタ
	private TournamentBattleResultRequest( long tournament_battle_id,  int result,  int turn_num,  int alive_num,  string battle_log)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = TournamentBattleResultRequest.ResponseFactory;
		//リクエストメンバー変数初期化
		this.tournament_battle_id = tournament_battle_id;
		this.result = result;
		this.turn_num = turn_num;
		this.alive_num = alive_num;
		this.battle_log = battle_log;
	}

	//生成メソッド
	public static TournamentBattleResultRequest Create(long tournament_battle_id,  int result,  int turn_num,  int alive_num,  string battle_log)
	{
		// The arguments are positional; result, turn_num and alive_num are all int, so a mix-up
		// among them is not caught by the compiler.
		return new TournamentBattleResultRequest(tournament_battle_id, result, turn_num, alive_num, battle_log);
	}

    //共通リクエスト作成処理
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "TournamentBattleResult.do";
		WWWForm form = new WWWForm();

		// アクセスコードの作成
		form.AddField("tournament_battle_id", this.tournament_battle_id.ToString());
		// For example, result 1, turn_num 12 and alive_num 3 are posted as "1", "12" and "3".
		form.AddField("result", this.result.ToString());
		form.AddField("turn_num", this.turn_num.ToString());
		form.AddField("alive_num", this.alive_num.ToString());
		// battle_log is the only field added without ToString. tournament_battle_id is long, so a
		// value above Int32's range, such as 9000000000, is posted intact as "9000000000".
		form.AddField("battle_log", this.battle_log);


		// リクエスト作成
		ServerWebRequest req =new ServerWebRequest(
			stURL
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, "TournamentBattleResult", funcs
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
		return new TournamentBattleResultResponse();
	}
}

/*
 * Builds the TournamentRank request that asks for one window of a round's ranking. Create stores
 * the tournament, the round, the starting rank position and the number of entries.
 * RequestFactory_Common posts all four as decimal text to "TournamentRank.do", and ResponseFactory
 * supplies the TournamentRankResponse.
 */
using UnityEngine;
using System;


public class TournamentRankRequest: ServerWebRequestFunctions
{
	//リクエストメンバー変数
	//	Int32	tournament_id
	public int tournament_id;
	//	Int32	round_no
	public int round_no;
	//	Int32	begin_rank_order	ランキング取得開始位置
	public int begin_rank_order;
	//	Int32	rank_num	ランキング取得数
	public int rank_num;


	//リクエストコンストラクタ
	private TournamentRankRequest( int tournament_id,  int round_no,  int begin_rank_order,  int rank_num)
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = TournamentRankRequest.ResponseFactory;
		//リクエストメンバー変数初期化
		this.tournament_id = tournament_id;
		this.round_no = round_no;
		this.begin_rank_order = begin_rank_order;
		this.rank_num = rank_num;
	}

	//生成メソッド
	public static TournamentRankRequest Create(int tournament_id,  int round_no,  int begin_rank_order,  int rank_num)
	{
		// All four parameters are int and positional, so the order tournament_id, round_no,
		// begin_rank_order, rank_num is not checked by the compiler.
		return new TournamentRankRequest(tournament_id, round_no, begin_rank_order, rank_num);
	}

    //共通リクエスト作成処理
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "TournamentRank.do";
		WWWForm form = new WWWForm();

		// アクセスコードの作成
		form.AddField("tournament_id", this.tournament_id.ToString());
		form.AddField("round_no", this.round_no.ToString());
		// No range check is made here; for example, begin_rank_order 11 and rank_num 10 post "11"
		// and "10", and zero or negative values are posted the same way.
		form.AddField("begin_rank_order", this.begin_rank_order.ToString());
		form.AddField("rank_num", this.rank_num.ToString());


		// リクエスト作成
		ServerWebRequest req =new ServerWebRequest(
			stURL
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, "TournamentRank", funcs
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
		return new TournamentRankResponse();
	}
}

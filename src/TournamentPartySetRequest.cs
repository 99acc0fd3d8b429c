/*
 * Builds the TournamentPartySet request. It carries 20 values: leader, connect_limit and six slots
 * (0 to 5), each with an order int, a card id long and an ai string. Create copies them into
 * public fields. RequestFactory_Common posts every one to "TournamentPartySet.do", with numbers as
 * decimal text and ai strings as given. ResponseFactory supplies the data-less
 * TournamentPartySetResponse.
 */
using UnityEngine;
using System;


public class TournamentPartySetRequest: ServerWebRequestFunctions
{
	//リクエストメンバー変数
	//	Int32	leader
	public int leader;
	//	Int32	connect_limit
	public int connect_limit;
	//	Int32	order_0
	public int order_0;
	//	Int32	order_1
	public int order_1;
	//	Int32	order_2
	public int order_2;
	//	Int32	order_3
	public int order_3;
	//	Int32	order_4
	public int order_4;
	//	Int32	order_5
	public int order_5;
	//	Int64	card_0
	public long card_0;
	//	Int64	card_1
	public long card_1;
	//	Int64	card_2
	public long card_2;
	//	Int64	card_3
	public long card_3;
	//	Int64	card_4
	public long card_4;
	//	Int64	card_5
	public long card_5;
	//	String	ai_0
	public string ai_0;
	//	String	ai_1
	public string ai_1;
	//	String	ai_2
	public string ai_2;
	//	String	ai_3
	public string ai_3;
	//	String	ai_4
	public string ai_4;
	//	String	ai_5
	public string ai_5;


	//リクエストコンストラクタ
	private TournamentPartySetRequest( int leader,  int connect_limit,  int order_0,  int order_1,  int order_2,  int order_3,  int order_4,  int order_5,  long card_0,  long card_1,  long card_2,  long card_3,  long card_4,  long card_5,  string ai_0,  string ai_1,  string ai_2,  string ai_3,  string ai_4,  string ai_5)
	{
		// The bound RequestFactory reads all 20 fields when the delegate runs, so edits to the
		// public fields after Create are what get posted.
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = TournamentPartySetRequest.ResponseFactory;
		//リクエストメンバー変数初期化
		this.leader = leader;
		this.connect_limit = connect_limit;
		this.order_0 = order_0;
		this.order_1 = order_1;
		this.order_2 = order_2;
		this.order_3 = order_3;
		this.order_4 = order_4;
		this.order_5 = order_5;
		this.card_0 = card_0;
		this.card_1 = card_1;
		this.card_2 = card_2;
		this.card_3 = card_3;
		this.card_4 = card_4;
		this.card_5 = card_5;
		this.ai_0 = ai_0;
		this.ai_1 = ai_1;
		this.ai_2 = ai_2;
		this.ai_3 = ai_3;
		this.ai_4 = ai_4;
		this.ai_5 = ai_5;
	}

	//生成メソッド
	public static TournamentPartySetRequest Create(int leader,  int connect_limit,  int order_0,  int order_1,  int order_2,  int order_3,  int order_4,  int order_5,  long card_0,  long card_1,  long card_2,  long card_3,  long card_4,  long card_5,  string ai_0,  string ai_1,  string ai_2,  string ai_3,  string ai_4,  string ai_5)
	{
		// All 20 arguments are positional. The eight leading ints and the six longs can each be
		// shuffled among themselves without a compile error, so the order must match the parameter
		// list exactly.
		return new TournamentPartySetRequest(leader, connect_limit, order_0, order_1, order_2, order_3, order_4, order_5, card_0, card_1, card_2, card_3, card_4, card_5, ai_0, ai_1, ai_2, ai_3, ai_4, ai_5);
	}

    //共通リクエスト作成処理
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "TournamentPartySet.do";
		WWWForm form = new WWWForm();

		// アクセスコードの作成
		form.AddField("leader", this.leader.ToString());
		// Fields go into the form in the same order as the parameters: leader, connect_limit, then
		// the orders, cards and ai strings for slots 0 to 5.
		form.AddField("connect_limit", this.connect_limit.ToString());
		form.AddField("order_0", this.order_0.ToString());
		form.AddField("order_1", this.order_1.ToString());
		form.AddField("order_2", this.order_2.ToString());
		form.AddField("order_3", this.order_3.ToString());
		form.AddField("order_4", this.order_4.ToString());
		form.AddField("order_5", this.order_5.ToString());
		// Card ids are long, so a value such as 9000000000 is posted intact as "9000000000".
		form.AddField("card_0", this.card_0.ToString());
		form.AddField("card_1", this.card_1.ToString());
		form.AddField("card_2", this.card_2.ToString());
		form.AddField("card_3", this.card_3.ToString());
		form.AddField("card_4", this.card_4.ToString());
		form.AddField("card_5", this.card_5.ToString());
		// The ai values are added as given, without conversion, unlike every other field in this
		// request.
		form.AddField("ai_0", this.ai_0);
		form.AddField("ai_1", this.ai_1);
		form.AddField("ai_2", this.ai_2);
		form.AddField("ai_3", this.ai_3);
		form.AddField("ai_4", this.ai_4);
		form.AddField("ai_5", this.ai_5);


		// リクエスト作成
		ServerWebRequest req =new ServerWebRequest(
			stURL
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, "TournamentPartySet", funcs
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
		return new TournamentPartySetResponse();
	}
}

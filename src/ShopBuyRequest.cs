/*
 * Builds the POST request that buys one shop item. Create stores shopitem_id, and the constructor
 * binds this instance's RequestFactory and the static ResponseFactory to the delegates inherited
 * from ServerWebRequestFunctions. When the request delegate is invoked, RequestFactory_Common
 * builds the URL and form and returns a ServerWebRequest, and ResponseFactory supplies the
 * ShopBuyResponse that receives the result.
 */
using UnityEngine;
using System;


public class ShopBuyRequest: ServerWebRequestFunctions
{
	//リクエストメンバー変数
	//	Int32	shopitem_id
	public int shopitem_id;


	//リクエストコンストラクタ
	private ShopBuyRequest( int shopitem_id)
	{
		// Bound to this instance, so shopitem_id is read when the delegate runs, not at Create;
		// changing the public field in between changes what is posted.
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ShopBuyRequest.ResponseFactory;
		//リクエストメンバー変数初期化
		this.shopitem_id = shopitem_id;
	}

	//生成メソッド
	public static ShopBuyRequest Create(int shopitem_id)
	{
		return new ShopBuyRequest(shopitem_id);
	}

    //共通リクエスト作成処理
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Plain concatenation: a base of "X/" gives "X/ShopBuy.do", so the base must already end
		// with its separator.
		string stURL = stBaseURL + "ShopBuy.do";
		WWWForm form = new WWWForm();

		// アクセスコードの作成
		form.AddField("shopitem_id", this.shopitem_id.ToString());


		// リクエスト作成
		ServerWebRequest req =new ServerWebRequest(
			stURL
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, "ShopBuy", funcs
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
		return new ShopBuyResponse();
	}
}

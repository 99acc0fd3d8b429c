/*
 * Builds the ShopList request, which carries no parameters. The constructor wires RequestFactory
 * and ResponseFactory into the base class delegates. RequestFactory supplies
 * NetworkContext.baseURL, and RequestFactory_Common posts an empty form to "ShopList.do" and
 * returns the configured ServerWebRequest.
 */
using UnityEngine;


public class ShopListRequest: ServerWebRequestFunctions
{
	//リクエストコンストラクタ
	private ShopListRequest()
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = ShopListRequest.ResponseFactory;
	}

	//生成メソッド
	public static ShopListRequest Create()
	{
		// The constructor is private, so from outside the class Create is the only way to get an
		// instance.
		return new ShopListRequest();
	}

    //共通リクエスト作成処理
    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string stURL = stBaseURL + "ShopList.do";
		WWWForm form = new WWWForm();

		// リクエスト作成
		ServerWebRequest req =new ServerWebRequest(
			stURL
			, form
			, rspDelegate
			, rspErrDelegate
			, errmsgHandler
			, errmsgHandlerFatal
			, "ShopList", funcs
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
		// RequestFactory_Common takes the base as a parameter so the same request can be built
		// against another base; this overload passes NetworkContext.baseURL.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}

    //レスポンス作成処理
    public static ServerWebResponse ResponseFactory()
	{
		return new ShopListResponse();
	}
}

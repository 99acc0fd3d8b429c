/// <summary>
/// パーティーデータ一覧を取得する
/// </summary>
public class PartyListRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// The constructor is private, so instances come from Create. It binds the base class's factory
	/// delegates to RequestFactory and to the static ResponseFactory.
	/// </summary>
	private PartyListRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static PartyListRequest Create()
	{
		return new PartyListRequest();
	}

	//================================================================================
	// request processings
	//================================================================================
	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate,
										ServerResponseDelegate rspErrDelegate,
										ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
										ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
										ServerWebRequestFunctions funcs,
										string stBaseURL )
	{
		// Plain concatenation joins the base and the endpoint, so "B/" yields "B/PartyList.do".
		string stURL = stBaseURL + "PartyList.do";
		
		// No fields are added, so the form is empty.
		UnityEngine.WWWForm cForm = new UnityEngine.WWWForm();

		// The "PartyList" tag matches the __type set in PartyListResponse.
		ServerWebRequest cServerWebRequest = new ServerWebRequest( stURL, cForm,
							 rspDelegate, rspErrDelegate,
							 errmsgHandler, errmsgHandlerFatal, "PartyList", funcs );
		// Sets sessionExist to true, as every request here does except CommonGetBchPlayerParam.
		cServerWebRequest.sessionExist = true;
		cServerWebRequest.ServerType = SERVER_TYPE.SIM;

		return cServerWebRequest;
	}

	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate,
										ServerResponseDelegate rspErrDelegate,
										ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
										ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
										ServerWebRequestFunctions funcs )
	{
		// Reads NetworkContext.baseURL at call time. Pass another base straight to
		// RequestFactory_Common if one is needed.
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
	}

	//================================================================================
	// response processings
	//================================================================================
	public static ServerWebResponse ResponseFactory()
	{
		return new PartyListResponse();
	}
}

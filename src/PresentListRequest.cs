/// <summary>
/// プレゼントリストを取得する
/// </summary>
public class PresentListRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Private, so it is reachable only through Create. It binds the two base-class factory
	/// delegates to RequestFactory and to the static ResponseFactory.
	/// </summary>
	private PresentListRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static PresentListRequest Create()
	{
		return new PresentListRequest();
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
		// Plain concatenation with no separator, so a base of "B/" becomes "B/PresentList.do".
		string stURL = stBaseURL + "PresentList.do";
		
		// The request carries no form fields.
		UnityEngine.WWWForm cForm = new UnityEngine.WWWForm();

		// The "PresentList" tag matches the __type set by PresentListResponse.
		ServerWebRequest cServerWebRequest = new ServerWebRequest( stURL, cForm,
							 rspDelegate, rspErrDelegate,
							 errmsgHandler, errmsgHandlerFatal, "PresentList", funcs );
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
		// Reads NetworkContext.baseURL when called. RequestFactory_Common accepts a different base
		// directly.
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
	}

	//================================================================================
	// response processings
	//================================================================================
	public static ServerWebResponse ResponseFactory()
	{
		return new PresentListResponse();
	}
}

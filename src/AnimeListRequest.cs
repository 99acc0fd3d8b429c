/// <summary>
/// アニメするリストを取得する
/// </summary>
public class AnimeListRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// The constructor is private, so instances come only from Create. It points the base class's
	/// two factory delegates at this object's RequestFactory and at the static ResponseFactory,
	/// which yields an empty AnimeListResponse to parse into.
	/// </summary>
	private AnimeListRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static AnimeListRequest Create()
	{
		return new AnimeListRequest();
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
		// Plain string concatenation adds no separator, so a base of "B/" gives "B/AnimeList.do".
		// The base must already end with whatever separator the path needs.
		string stURL = stBaseURL + "AnimeList.do";
		
		// No fields are added, so the form goes out empty.
		UnityEngine.WWWForm cForm = new UnityEngine.WWWForm();

		// The "AnimeList" tag here is the same string that AnimeListResponse stores in __type.
		ServerWebRequest cServerWebRequest = new ServerWebRequest( stURL, cForm,
							 rspDelegate, rspErrDelegate,
							 errmsgHandler, errmsgHandlerFatal, "AnimeList", funcs );
		// Every request in this set sets sessionExist to true except CommonGetBchPlayerParam.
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
		// Reads NetworkContext.baseURL at the moment of the call. To target a different base, call
		// RequestFactory_Common directly.
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
	}

	//================================================================================
	// response processings
	//================================================================================
	public static ServerWebResponse ResponseFactory()
	{
		return new AnimeListResponse();
	}
}

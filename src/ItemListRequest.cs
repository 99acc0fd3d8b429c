/// <summary>
/// アイテムリストを取得する
/// </summary>
public class ItemListRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// The constructor is private, so Create is the only way in. It binds ReqFactoryDelegate to
	/// this instance's RequestFactory and RespFactoryDelegate to the static ResponseFactory, which
	/// returns an empty ItemListResponse.
	/// </summary>
	private ItemListRequest()
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}

	public static ItemListRequest Create()
	{
		return new ItemListRequest();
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
		// Appends the endpoint name directly to the base with no separator, so "B/" becomes
		// "B/ItemList.do".
		string stURL = stBaseURL + "ItemList.do";
		
		// The request carries no form fields.
		UnityEngine.WWWForm cForm = new UnityEngine.WWWForm();

		// The "ItemList" tag matches the __type that ItemListResponse sets.
		ServerWebRequest cServerWebRequest = new ServerWebRequest( stURL, cForm,
							 rspDelegate, rspErrDelegate,
							 errmsgHandler, errmsgHandlerFatal, "ItemList", funcs );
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
		// Uses the shared NetworkContext.baseURL. RequestFactory_Common accepts any other base.
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
	}

	//================================================================================
	// response processings
	//================================================================================
	public static ServerWebResponse ResponseFactory()
	{
		return new ItemListResponse();
	}
}

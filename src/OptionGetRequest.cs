/// <summary>
/// オプション情報を取得する
/// </summary>
public class OptionGetRequest : ServerWebRequestFunctions
{
	public string account;

	/// <summary>
	/// The constructor is private and Create is the entry point. It wires the factory delegates and
	/// stores the account string that RequestFactory_Common posts later.
	/// </summary>
	private OptionGetRequest( string account )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.account = account;
	}

	public static OptionGetRequest Create( string account )
	{
		return new OptionGetRequest( account );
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
		// Concatenates the base and "OptionGet.do" with no separator inserted, so "B/" gives
		// "B/OptionGet.do".
		string stURL = stBaseURL + "OptionGet.do";
		
		UnityEngine.WWWForm cForm = new UnityEngine.WWWForm();
		// The account field is read when the request is built, not when Create runs. If the public
		// field changes before RequestFactory is called, the new value is what gets sent.
		cForm.AddField( "account", account );
		
		ServerWebRequest cServerWebRequest = new ServerWebRequest( stURL, cForm,
							 rspDelegate, rspErrDelegate,
							 errmsgHandler, errmsgHandlerFatal, "OptionGet", funcs );
		// Sets sessionExist to true, like every request here except CommonGetBchPlayerParam.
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
		// Fills in NetworkContext.baseURL at call time.
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
	}

	//================================================================================
	// response processings
	//================================================================================
	public static ServerWebResponse ResponseFactory()
	{
		return new OptionGetResponse();
	}
}

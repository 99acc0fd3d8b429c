/// <summary>
/// オプションパラメータを更新する
/// </summary>
public class OptionSetRequest : ServerWebRequestFunctions
{
	public string account;
	public string p;

	/// <summary>
	/// Private, so it is reached only through Create. It wires the factory delegates and stores
	/// account and p for the form.
	/// </summary>
	private OptionSetRequest( string account,string p )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.account = account;
		this.p = p;
	}

	public static OptionSetRequest Create( string account,string p )
	{
		return new OptionSetRequest( account, p );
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
		// The base and "OptionSet.do" are joined with no separator, so "B/" gives
		// "B/OptionSet.do".
		string stURL = stBaseURL + "OptionSet.do";
		
		UnityEngine.WWWForm cForm = new UnityEngine.WWWForm();
		// Posts two string fields, account then p, exactly as stored. For example, Create("a1",
		// "x") sends account=a1 and p=x. Both are read at build time, so edits to the public
		// fields made after Create are what get sent.
		cForm.AddField( "account", account );
		cForm.AddField( "p", p );
		
		ServerWebRequest cServerWebRequest = new ServerWebRequest( stURL, cForm,
							 rspDelegate, rspErrDelegate,
							 errmsgHandler, errmsgHandlerFatal, "OptionSet", funcs );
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
		// Supplies NetworkContext.baseURL as read at call time.
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
	}

	//================================================================================
	// response processings
	//================================================================================
	public static ServerWebResponse ResponseFactory()
	{
		// The response type declares no data fields of its own.
		return new OptionSetResponse();
	}
}

/// <summary>
/// プレイヤーリネームリクエスト
/// </summary>
public class UserRenameRequest : ServerWebRequestFunctions
{
	public string name;
	public string message;

	/// <summary>
	/// The constructor is private, so instances come from Create. It wires the factory delegates
	/// and keeps name and message for the form.
	/// </summary>
	private UserRenameRequest( string name,string message )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.name = name;
		this.message = message;
	}

	public static UserRenameRequest Create( string name,string message )
	{
		return new UserRenameRequest( name, message );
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
		// The endpoint name is appended straight to the base, so "B/" gives "B/UserRename.do".
		string stURL = stBaseURL + "UserRename.do";
		
		UnityEngine.WWWForm cForm = new UnityEngine.WWWForm();
		// Posts name and then message, exactly as stored. For example, Create("Aki", "hi") sends
		// name=Aki and message=hi. Both are read when the request is built, so edits to the public
		// fields after Create are what get sent.
		cForm.AddField( "name", name );
		cForm.AddField( "message", message );
		
		ServerWebRequest cServerWebRequest = new ServerWebRequest( stURL, cForm,
							 rspDelegate, rspErrDelegate,
							 errmsgHandler, errmsgHandlerFatal, "UserRename", funcs );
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
		// Supplies NetworkContext.baseURL as read at the moment of the call.
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
	}

	//================================================================================
	// response processings
	//================================================================================
	public static ServerWebResponse ResponseFactory()
	{
		// Returns an empty UserRenameResponse whose name and message start as empty strings.
		return new UserRenameResponse();
	}
}

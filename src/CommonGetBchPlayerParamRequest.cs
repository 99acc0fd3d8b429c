/// <summary>
/// Builds the form post for common/GetBchPlayerParam.do from two integers, pv_c and pt, which are
/// captured when Create is called. The private constructor stores the two values and wires the base
/// class's factory delegates. RequestFactory passes NetworkContext.baseURL to
/// RequestFactory_Common, which formats the form and wraps it in a ServerWebRequest tagged
/// "CommonGetBchPlayerParam". The static ResponseFactory supplies an empty
/// CommonGetBchPlayerParamResponse to receive the reply.
/// </summary>
public class CommonGetBchPlayerParamRequest : ServerWebRequestFunctions
{
	public int pv_c;
	public int pt;

	private CommonGetBchPlayerParamRequest( int pv_c,int pt )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.pv_c = pv_c;
		this.pt = pt;
	}

	public static CommonGetBchPlayerParamRequest Create( int pv_c,int pt )
	{
		return new CommonGetBchPlayerParamRequest( pv_c, pt );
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
		string stURL = stBaseURL + "common/GetBchPlayerParam.do";
		
		UnityEngine.WWWForm cForm = new UnityEngine.WWWForm();
		// Both integers are sent as decimal text, so pv_c 3 and pt 12 become the fields pv_c=3 and
		// pt=12. The fields are read when the request is built, not at Create, so changing the
		// public fields before that point changes what is posted.
		cForm.AddField( "pv_c", pv_c.ToString() );
		cForm.AddField( "pt", pt.ToString() );
		
		ServerWebRequest cServerWebRequest = new ServerWebRequest( stURL, cForm,
							 rspDelegate, rspErrDelegate,
							 errmsgHandler, errmsgHandlerFatal, "CommonGetBchPlayerParam", funcs );
		// This is the only request in the set built with sessionExist false.
		cServerWebRequest.sessionExist = false;
		cServerWebRequest.ServerType = SERVER_TYPE.SIM;

		return cServerWebRequest;
	}

	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate,
										ServerResponseDelegate rspErrDelegate,
										ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
										ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
										ServerWebRequestFunctions funcs )
	{
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
	}
	
	//================================================================================
	// response processings
	//================================================================================
	public static ServerWebResponse ResponseFactory()
	{
		return new CommonGetBchPlayerParamResponse();
	}
}

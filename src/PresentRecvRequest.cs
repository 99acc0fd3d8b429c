/// <summary>
/// プレゼント受信リクエスト
/// </summary>
public class PresentRecvRequest : ServerWebRequestFunctions
{
	public long[] uniq_id;

	/// <summary>
	/// Stores the array reference itself. Changes the caller makes to that array before the request
	/// is built change what is posted.
	/// </summary>
	private PresentRecvRequest( long[] uniq_id )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.uniq_id = uniq_id;
	}

	public static PresentRecvRequest Create( long[] uniq_id )
	{
		return new PresentRecvRequest( uniq_id );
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
		string stURL = stBaseURL + "PresentRecv.do";
		
		UnityEngine.WWWForm cForm = new UnityEngine.WWWForm();
		// A null or empty array adds no uniq_id fields, and the request is still built with an
		// empty form.
		if ( uniq_id != null ) {
			if ( uniq_id.Length > 0 ) {
				// Adds one field per element, all under the same key "uniq_id" and in array order.
				// For example, {5, 9} posts uniq_id=5 and uniq_id=9. Duplicate ids are posted once
				// for each occurrence.
				foreach ( long idx in uniq_id ) {
					cForm.AddField( "uniq_id", idx.ToString() );
				}
			}
		}
		
		ServerWebRequest cServerWebRequest = new ServerWebRequest( stURL, cForm,
							 rspDelegate, rspErrDelegate,
							 errmsgHandler, errmsgHandlerFatal, "PresentRecv", funcs );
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
		// Uses NetworkContext.baseURL as read at call time.
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
	}

	//================================================================================
	// response processings
	//================================================================================
	public static ServerWebResponse ResponseFactory()
	{
		// Returns an empty PresentRecvResponse for the reply to be parsed into.
		return new PresentRecvResponse();
	}
}

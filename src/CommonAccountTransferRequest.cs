/*
 * Builds a form POST for the account-transfer call and pairs it with the response type that parses
 * the reply. Create stores the five values, and the constructor hands RequestFactory and
 * ResponseFactory to the inherited delegates. When RequestFactory runs, it passes the current base
 * URL on to RequestFactory_Common.
 */
using ServerWebAccessManager_ErrorMessageHandler = ServerWebAccessManager.ErrorMessageHandler;


public class CommonAccountTransferRequest : ServerWebRequestFunctions
{
	public string	transfer_id;
	public string	uuid;
	public string	password;
	public int		platform;
	public int		is_agree;

	private CommonAccountTransferRequest( string transfer_id, string uuid, string password, int platform, int is_agree )
	{
		this.ReqFactoryDelegate = this.RequestFactory;
		this.RespFactoryDelegate = CommonAccountTransferRequest.ResponseFactory;

		this.transfer_id	= transfer_id;
		this.uuid			= uuid;
		this.password		= password;
		this.platform		= platform;
		this.is_agree		= is_agree;
	}
	public static CommonAccountTransferRequest Create( string transfer_id, string uuid, string password, int platform, int is_agree )
	{
		return new CommonAccountTransferRequest( transfer_id, uuid, password, platform, is_agree );
	}
	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager_ErrorMessageHandler errmsgHandler, ServerWebAccessManager_ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL )
	{
		// The base URL needs its trailing slash: "api/" gives "api/common/AccountTransfer.do",
		// while "api" would give "apicommon/AccountTransfer.do".
		string url = stBaseURL + "common/AccountTransfer.do";
		UnityEngine.WWWForm form = new UnityEngine.WWWForm();
		form.AddField( "transfer_id", this.transfer_id );
		form.AddField( "uuid", this.uuid );
		form.AddField( "password", this.password );
		// Integers are posted as their decimal text, so platform 2 is sent as "2" and is_agree 1
		// as "1".
		form.AddField( "platform", this.platform.ToString() );
		form.AddField( "is_agree", this.is_agree.ToString() );

		// The label "CommonAccountTransfer" matches the __type that CommonAccountTransferResponse
		// sets in its constructor.
		ServerWebRequest ret=new ServerWebRequest( url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "CommonAccountTransfer", funcs );
		ret.sessionExist = false;

		ret.ServerType = SERVER_TYPE.SIM;

		return ret;
	}
	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager_ErrorMessageHandler errmsgHandler, ServerWebAccessManager_ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs )
	{
		// NetworkContext.baseURL is read on every call, so a change to it affects each request
		// built afterwards.
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
	}
	public static ServerWebResponse ResponseFactory()
	{
		return new CommonAccountTransferResponse();
	}
}

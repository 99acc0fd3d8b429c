/*
 * Queries common/GetAccountTransferInfo.do with an empty form. The reply is parsed into a transfer
 * id, an integer is_enable_password and a limit_time. Create calls the private constructor, which
 * binds the factory delegates. RequestFactory resolves the shared base URL. ResponseFactory
 * supplies the response that ParseResponse fills through the parse helper.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonGetAccountTransferInfoRequest : ServerWebRequestFunctions
{		
	/// <summary>
	/// The request has no parameters, so only the delegates are set.
	/// </summary>
	private CommonGetAccountTransferInfoRequest()
	{
		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	
	public static CommonGetAccountTransferInfoRequest Create(  )
	{
		return new CommonGetAccountTransferInfoRequest(  );
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "common/GetAccountTransferInfo.do";
		
		// No fields are added, but a form object is still passed to ServerWebRequest.
		WWWForm form = new WWWForm( );
		
		
		// "CommonGetAccountTransferInfo" is the same string the response stores in __type.
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "CommonGetAccountTransferInfo", funcs);
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		
		return req;
	}
	
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	
	public static ServerWebResponse ResponseFactory()
	{
		return new CommonGetAccountTransferInfoResponse();
	}
}

public class CommonGetAccountTransferInfoResponse : ServerWebResponse
{
	public string transfer_id;
	public int is_enable_password;
	public long limit_time;
	
	/// <summary>
	/// transfer_id starts as an empty string rather than null. is_enable_password and limit_time
	/// start at 0 until parsing sets them.
	/// </summary>
	public CommonGetAccountTransferInfoResponse()
	{
		transfer_id = string.Empty;
		is_enable_password = 0;
		limit_time = 0;
		__type = "CommonGetAccountTransferInfo";
	}
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, System.Object> dictionary)
	{	
		var routine = ServerResponseParseHelper.ParseClass_CommonGetAccountTransferInfoResponse(dictionary, this);
		while( true )
		{
			try
			{
				// MoveNext is the only call in the try, so the yield return can sit outside the
				// protected block as C# requires.
				if( routine.MoveNext() == false )
					break;
			}
			catch( System.Exception e )
			{
				// A parse exception is recorded and iteration stops.
				SetException( e );
				break;
			}
			yield return routine;
		}
	}
}

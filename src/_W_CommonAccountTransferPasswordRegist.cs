/*
 * Sends a transfer id, a secure id, a uuid and a password to
 * common/AccountTransferPasswordRegist.do, and reads a single limit_time value from the reply.
 * Create calls the private constructor, which stores the four strings and binds the factory
 * delegates. RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common. That method
 * places each string into the form unchanged. ResponseFactory provides the object that
 * ParseResponse fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class CommonAccountTransferPasswordRegistRequest : ServerWebRequestFunctions
{
	public string transfer_id;
	public string secure_id;
	public string uuid;
	public string password;
		
	/// <summary>
	/// The strings are stored unchanged, and no argument is checked here.
	/// </summary>
	private CommonAccountTransferPasswordRegistRequest(string transfer_id, string secure_id, string uuid, string password)
	{
		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		this.transfer_id = transfer_id;
		this.secure_id = secure_id;
		this.uuid = uuid;
		this.password = password;
	}
	
	public static CommonAccountTransferPasswordRegistRequest Create( string transfer_id, string secure_id, string uuid, string password )
	{
		return new CommonAccountTransferPasswordRegistRequest( transfer_id, secure_id, uuid, password );
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The path includes the common/ folder and is joined to the base by plain concatenation,
		// so the base needs a trailing separator.
		string url = stBaseURL + "common/AccountTransferPasswordRegist.do";
		
		WWWForm form = new WWWForm( );
		// The four fields are added in the order transfer_id, secure_id, uuid, password. Each key
		// is the same as the field name, and no value is converted.
		form.AddField("transfer_id", transfer_id);
		form.AddField("secure_id", secure_id);
		form.AddField("uuid", uuid);
		form.AddField("password", password);
		
		// "CommonAccountTransferPasswordRegist" matches the response's __type.
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "CommonAccountTransferPasswordRegist", funcs);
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
		return new CommonAccountTransferPasswordRegistResponse();
	}
}

public class CommonAccountTransferPasswordRegistResponse : ServerWebResponse
{
	public long limit_time;
		
	/// <summary>
	/// limit_time is a long and reads 0 until the parse helper assigns it.
	/// </summary>
	public CommonAccountTransferPasswordRegistResponse()
	{
		limit_time = 0;
		__type = "CommonAccountTransferPasswordRegist";
	}
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, System.Object> dictionary)
	{	
		var routine = ServerResponseParseHelper.ParseClass_CommonAccountTransferPasswordRegistResponse(dictionary, this);
		while( true )
		{
			try
			{
				// Only MoveNext is in the try, because a yield return cannot appear in a try block
				// with a catch.
				if( routine.MoveNext() == false )
					break;
			}
			catch( System.Exception e )
			{
				// The exception is stored through SetException and the loop breaks, so the caller
				// sees a finished enumerator rather than a throw.
				SetException( e );
				break;
			}
			yield return routine;
		}
	}
}

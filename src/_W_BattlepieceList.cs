/*
 * Requests BattlepieceList.do with a form that has no fields. The reply is parsed into piece,
 * material and equip arrays plus a campaign_type integer. Create calls the private constructor,
 * which binds the base-class factory delegates. RequestFactory resolves the shared base URL.
 * ResponseFactory supplies an empty response that ParseResponse fills through the parse helper.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlepieceListRequest : ServerWebRequestFunctions
{		
	/// <summary>
	/// This request has no parameters, so the constructor only wires the two factory delegates.
	/// </summary>
	private BattlepieceListRequest()
	{
		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	
	public static BattlepieceListRequest Create(  )
	{
		return new BattlepieceListRequest(  );
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "BattlepieceList.do";
		
		// No fields are added. An empty WWWForm is still passed to ServerWebRequest instead of
		// null.
		WWWForm form = new WWWForm( );
		
		
		// "BattlepieceList" is also the response's __type.
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "BattlepieceList", funcs);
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
		return new BattlepieceListResponse();
	}
}

public class BattlepieceListResponse : ServerWebResponse
{
	public BattlepieceData[] battlepiece_list;
	public BattlepieceMaterialData[] material_list;
	public int campaign_type;
    public long[] equip_list;
		
	/// <summary>
	/// All three arrays stay null until the parse helper sets them, so readers must check each one
	/// for null. campaign_type starts at 0.
	/// </summary>
	public BattlepieceListResponse()
	{
		battlepiece_list = null;
		material_list = null;
		campaign_type = 0;
        equip_list = null;
		__type = "BattlepieceList";
	}
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, System.Object> dictionary)
	{	
		var routine = ServerResponseParseHelper.ParseClass_BattlepieceListResponse(dictionary, this);
		while( true )
		{
			try
			{
				// A thrown parse exception is recorded by SetException and ends the loop. A normal
				// end of the routine ends it too.
				if( routine.MoveNext() == false )
					break;
			}
			catch( System.Exception e )
			{
				SetException( e );
				break;
			}
			// Each step yields the inner routine object itself, not a separate value.
			yield return routine;
		}
	}
}

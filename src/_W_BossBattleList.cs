/*
 * Fetches the area list from BossBattleList.do with an empty form and parses it into an area
 * array. Create calls the private constructor, which binds the base-class factory delegates.
 * RequestFactory supplies the shared base URL to RequestFactory_Common. ResponseFactory hands over
 * an empty response that ParseResponse fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class BossBattleListRequest : ServerWebRequestFunctions
{		
	/// <summary>
	/// The request has no parameters, so only the delegates are set.
	/// </summary>
	private BossBattleListRequest()
	{
		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
	}
	
	public static BossBattleListRequest Create(  )
	{
		return new BossBattleListRequest(  );
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "BossBattleList.do";
		
		// The form gets no fields. It is still created so ServerWebRequest receives a form object
		// and not null.
		WWWForm form = new WWWForm( );
		
		
		// The name "BossBattleList" matches the response's __type.
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "BossBattleList", funcs);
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
		return new BossBattleListResponse();
	}
}

public class BossBattleListResponse : ServerWebResponse
{
	public BossBattleAreaData[] area_list;
		
	/// <summary>
	/// area_list is null until the parse helper sets it.
	/// </summary>
	public BossBattleListResponse()
	{
		area_list = null;
		__type = "BossBattleList";
	}
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, System.Object> dictionary)
	{	
		var routine = ServerResponseParseHelper.ParseClass_BossBattleListResponse(dictionary, this);
		while( true )
		{
			try
			{
				// MoveNext is called inside the try, and the yield comes after it, because C# does
				// not allow yield return inside a try that has a catch.
				if( routine.MoveNext() == false )
					break;
			}
			catch( System.Exception e )
			{
				// A failure is recorded through SetException and ends the iteration.
				SetException( e );
				break;
			}
			yield return routine;
		}
	}
}

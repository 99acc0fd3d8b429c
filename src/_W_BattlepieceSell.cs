/*
 * Sells battle pieces by sending their ids to BattlepieceSell.do. The reply holds an updated piece
 * list, money and ring totals, and the amounts gained. The private constructor, reached through
 * Create, keeps the id array and binds the factory delegates. RequestFactory_Common expands that
 * array into repeated form fields. The response object is filled by ParseResponse.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlepieceSellRequest : ServerWebRequestFunctions
{
	public long[] bp;
		
	/// <summary>
	/// The array reference is stored, not copied. Changes to it before the form is built will show
	/// up in the request.
	/// </summary>
	private BattlepieceSellRequest(long[] bp)
	{
		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		this.bp = bp;
	}
	
	public static BattlepieceSellRequest Create( long[] bp )
	{
		return new BattlepieceSellRequest( bp );
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "BattlepieceSell.do";
		
		WWWForm form = new WWWForm( );
		// A null or empty array adds no bp field at all. Otherwise each id becomes its own "bp"
		// field in array order, so {7, 9} sends bp=7 and then bp=9.
		if( bp != null && bp.Length > 0 )
		{
			foreach( long value in bp )
			{
				form.AddField("bp", value.ToString());
			}
		}
		
		// The name matches the __type "BattlepieceSell" set by the response.
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "BattlepieceSell", funcs);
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
		return new BattlepieceSellResponse();
	}
}

public class BattlepieceSellResponse : ServerWebResponse
{
	public BattlepieceData[] battlepiece_list;
	public int money;
	public int ring;
	public int get_money;
	public int get_ring;
		
	/// <summary>
	/// battlepiece_list is null until parsed. The four counters start at 0, so a missing value
	/// reads as zero.
	/// </summary>
	public BattlepieceSellResponse()
	{
		battlepiece_list = null;
		money = 0;
		ring = 0;
		get_money = 0;
		get_ring = 0;
		__type = "BattlepieceSell";
	}
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, System.Object> dictionary)
	{	
		var routine = ServerResponseParseHelper.ParseClass_BattlepieceSellResponse(dictionary, this);
		while( true )
		{
			try
			{
				// MoveNext is the only call in the try, because C# forbids yield return inside a
				// try that has a catch.
				if( routine.MoveNext() == false )
					break;
			}
			catch( System.Exception e )
			{
				// The exception is stored on the response and the loop breaks, so it does not
				// reach the caller.
				SetException( e );
				break;
			}
			yield return routine;
		}
	}
}

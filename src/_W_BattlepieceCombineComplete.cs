/*
 * Sends a target piece id and three material counts to BattlepieceCombineComplete.do. The reply
 * holds the target piece before and after, a piece list, three material counts and money. Create
 * calls a private constructor that binds the factory delegates. RequestFactory passes
 * NetworkContext.baseURL to RequestFactory_Common, which assembles the form. ResponseFactory gives
 * the base class an empty response for ParseResponse to fill.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattlepieceCombineCompleteRequest : ServerWebRequestFunctions
{
	public long tgt_id;
	public int material_s;
	public int material_m;
	public int material_l;
		
	/// <summary>
	/// The four values are kept as plain fields and are only turned into form text when
	/// RequestFactory_Common runs.
	/// </summary>
	private BattlepieceCombineCompleteRequest(long tgt_id, int material_s, int material_m, int material_l)
	{
		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		this.tgt_id = tgt_id;
		this.material_s = material_s;
		this.material_m = material_m;
		this.material_l = material_l;
	}
	
	public static BattlepieceCombineCompleteRequest Create( long tgt_id, int material_s, int material_m, int material_l )
	{
		return new BattlepieceCombineCompleteRequest( tgt_id, material_s, material_m, material_l );
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// This endpoint sits directly under the base URL, with no subfolder like the atom/ and
		// common/ calls.
		string url = stBaseURL + "BattlepieceCombineComplete.do";
		
		WWWForm form = new WWWForm( );
		// The long id is sent as its decimal text, so 1234567890123 becomes "1234567890123" with
		// no loss.
		form.AddField("tgt_id", tgt_id.ToString());
		// All three material counts are always added, even when a count is 0, so the server always
		// gets all four keys.
		form.AddField("material_s", material_s.ToString());
		form.AddField("material_m", material_m.ToString());
		form.AddField("material_l", material_l.ToString());
		
		// The same name, "BattlepieceCombineComplete", is used as the response's __type.
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "BattlepieceCombineComplete", funcs);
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
		return new BattlepieceCombineCompleteResponse();
	}
}

public class BattlepieceCombineCompleteResponse : ServerWebResponse
{
	public BattlepieceData before;
	public BattlepieceData after;
	public BattlepieceData[] battlepiece_list;
	public int material_s_num;
	public int material_m_num;
	public int material_l_num;
	public int money;
		
	/// <summary>
	/// before and after start as empty BattlepieceData objects, so they are never null before
	/// parsing. battlepiece_list starts as null, so code reading it must check for null.
	/// </summary>
	public BattlepieceCombineCompleteResponse()
	{
		before = new BattlepieceData();
		after = new BattlepieceData();
		battlepiece_list = null;
		material_s_num = 0;
		material_m_num = 0;
		material_l_num = 0;
		money = 0;
		__type = "BattlepieceCombineComplete";
	}
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, System.Object> dictionary)
	{	
		var routine = ServerResponseParseHelper.ParseClass_BattlepieceCombineCompleteResponse(dictionary, this);
		while( true )
		{
			try
			{
				// Only MoveNext is inside the try because a yield return cannot sit in a try block
				// that has a catch. A thrown exception is passed to SetException and iteration
				// stops.
				if( routine.MoveNext() == false )
					break;
			}
			catch( System.Exception e )
			{
				SetException( e );
				break;
			}
			yield return routine;
		}
	}
}

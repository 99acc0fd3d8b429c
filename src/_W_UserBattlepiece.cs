/*
 * Sends two lists of battle piece ids, bp and lk, to UserBattlepiece.do and parses an updated
 * battle piece list from the reply. Create calls the private constructor, which keeps both array
 * references and binds the factory delegates. RequestFactory supplies the shared base URL.
 * RequestFactory_Common turns each array into repeated form fields. ResponseFactory provides the
 * response that ParseResponse fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserBattlepieceRequest : ServerWebRequestFunctions
{
	public long[] bp;
	public long[] lk;
		
	/// <summary>
	/// Both arrays are stored by reference, so changes made before the form is built will be sent.
	/// </summary>
	private UserBattlepieceRequest(long[] bp, long[] lk)
	{
		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		this.bp = bp;
		this.lk = lk;
	}
	
	public static UserBattlepieceRequest Create( long[] bp, long[] lk )
	{
		return new UserBattlepieceRequest( bp, lk );
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "UserBattlepiece.do";
		
		WWWForm form = new WWWForm( );
		// A null or empty bp adds no field. Otherwise each id becomes its own "bp" field in array
		// order.
		if( bp != null && bp.Length > 0 )
		{
			foreach( long value in bp )
			{
				form.AddField("bp", value.ToString());
			}
		}
		// lk is handled on its own, the same way as bp, and all lk fields come after all bp
		// fields. For example, bp {1, 2} and lk {5} send bp=1, bp=2, lk=5. Either array may be
		// null while the other is not.
		if( lk != null && lk.Length > 0 )
		{
			foreach( long value in lk )
			{
				form.AddField("lk", value.ToString());
			}
		}
		
		// "UserBattlepiece" is the same name the response stores in __type.
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "UserBattlepiece", funcs);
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
		return new UserBattlepieceResponse();
	}
}

public class UserBattlepieceResponse : ServerWebResponse
{
	public BattlepieceData[] battlepiece_list;
		
	/// <summary>
	/// battlepiece_list is null until parsed.
	/// </summary>
	public UserBattlepieceResponse()
	{
		battlepiece_list = null;
		__type = "UserBattlepiece";
	}
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, System.Object> dictionary)
	{	
		var routine = ServerResponseParseHelper.ParseClass_UserBattlepieceResponse(dictionary, this);
		while( true )
		{
			try
			{
				// MoveNext runs inside the try so that a parse exception is caught. A false result
				// means parsing finished normally.
				if( routine.MoveNext() == false )
					break;
			}
			catch( System.Exception e )
			{
				// The exception is stored through SetException and iteration ends, so the caller
				// never sees it thrown.
				SetException( e );
				break;
			}
			yield return routine;
		}
	}
}

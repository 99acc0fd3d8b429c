/*
 * Builds a request for the atom/AtomInvite.do endpoint with a campaign id and a platform number,
 * and pairs it with a response object that receives an invite URL. Create is the only way to get a
 * request. Its constructor points the base class's factory delegates at RequestFactory and
 * ResponseFactory. RequestFactory supplies NetworkContext.baseURL to RequestFactory_Common, which
 * builds the form. ParseResponse then fills invite_url through the shared parse helper.
 */
using System.Collections.Generic;
using UnityEngine;

public class AtomAtomInviteRequest : ServerWebRequestFunctions
{
	public string campaign_id;
	public int platform;
	/// <summary>
	/// The constructor is private, so Create is the single entry point. Binding the delegates here
	/// lets later calls through them read this instance's campaign_id and platform.
	/// </summary>
	private AtomAtomInviteRequest(string campaign_id, int platform)
	{
		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		this.campaign_id = campaign_id;
		this.platform = platform;
	}
	
	public static AtomAtomInviteRequest Create( string campaign_id, int platform )
	{
		return new AtomAtomInviteRequest( campaign_id, platform );
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "atom/AtomInvite.do";
		
		WWWForm form = new WWWForm( );
		form.AddField("campaign_id", campaign_id);
		// The int is sent as its decimal text, so platform 2 becomes the field value "2".
		form.AddField("platform", platform.ToString());
		
		// The name given here is the same string the response stores in __type.
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "AtomAtomInvite", funcs);
		req.sessionExist = true;
		req.ServerType = SERVER_TYPE.SIM;
		
		return req;
	}
	
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		// Call RequestFactory_Common directly to send the same form to a base other than
		// NetworkContext.baseURL.
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	
	public static ServerWebResponse ResponseFactory()
	{
		return new AtomAtomInviteResponse();
	}
}

public class AtomAtomInviteResponse : ServerWebResponse
{
	public string invite_url;
		
	public AtomAtomInviteResponse()
	{
		invite_url = string.Empty;
		__type = "AtomAtomInvite";
	}
	
	/// <summary>
	/// Advances the helper's parse routine one MoveNext at a time. Only MoveNext sits inside the
	/// try, because C# does not allow yield return inside a try block that has a catch. If the
	/// routine throws, the exception goes to SetException and the loop ends, so the caller sees a
	/// finished enumerator instead of the exception.
	/// </summary>
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, System.Object> dictionary)
	{	
		var routine = ServerResponseParseHelper.ParseClass_AtomAtomInviteResponse(dictionary, this);
		while( true )
		{
			try
			{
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

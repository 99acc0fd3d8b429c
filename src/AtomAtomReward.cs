/*
 * Sends url_scheme, platform and noah_id to atom/AtomReward.do and parses the reply into
 * prizepack_id and msg. Create calls the private constructor, which binds the base-class factory
 * delegates to this instance. RequestFactory fills in the shared base URL. ResponseFactory hands
 * over an empty AtomAtomRewardResponse, and its ParseResponse fills the response in through the
 * parse helper.
 */
using System.Collections.Generic;
using UnityEngine;

public class AtomAtomRewardRequest : ServerWebRequestFunctions
{
	public string url_scheme;
	public int platform;
	public string noah_id;
	/// <summary>
	/// Each argument is stored as-is, and nothing is read until a factory delegate runs. Changing a
	/// public field after Create therefore changes what gets sent.
	/// </summary>
	private AtomAtomRewardRequest(string url_scheme, int platform, string noah_id)
	{
		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		this.url_scheme = url_scheme;
		this.platform = platform;
		this.noah_id = noah_id;
	}
	
	public static AtomAtomRewardRequest Create( string url_scheme, int platform, string noah_id )
	{
		return new AtomAtomRewardRequest( url_scheme, platform, noah_id );
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The base URL and the path are joined by plain concatenation, so the base needs a
		// trailing separator.
		string url = stBaseURL + "atom/AtomReward.do";
		
		WWWForm form = new WWWForm( );
		// The form keys are the same as the field names. url_scheme and noah_id go in unchanged,
		// and platform is converted to decimal text.
		form.AddField("url_scheme", url_scheme);
		form.AddField("platform", platform.ToString());
		form.AddField("noah_id", noah_id);
		
		// "AtomAtomReward" matches the __type set in the response constructor.
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "AtomAtomReward", funcs);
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
		return new AtomAtomRewardResponse();
	}
}

public class AtomAtomRewardResponse : ServerWebResponse
{
	public int prizepack_id;
	public string msg;
		
	/// <summary>
	/// prizepack_id stays 0 and msg stays an empty string until the parse helper assigns them.
	/// </summary>
	public AtomAtomRewardResponse()
	{
		prizepack_id = 0;
		msg = string.Empty;
		__type = "AtomAtomReward";
	}
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, System.Object> dictionary)
	{	
		var routine = ServerResponseParseHelper.ParseClass_AtomAtomRewardResponse(dictionary, this);
		while( true )
		{
			try
			{
				// When the routine ends normally, MoveNext returns false and the loop breaks. When
				// it throws, the exception is stored and the loop also breaks, so both paths end
				// the enumerator.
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

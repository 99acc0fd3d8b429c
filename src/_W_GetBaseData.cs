/*
 * Requests GetBaseData.do with one integer type. The reply is parsed into a tutorial step and a
 * set of base tables: messages, characters, abilities, skills, items, battle pieces, evolutions,
 * tips and one social achievement object. Create calls the private constructor, which binds the
 * factory delegates. RequestFactory supplies NetworkContext.baseURL. RequestFactory_Common builds
 * the form. ResponseFactory returns the object that ParseResponse fills.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetBaseDataRequest : ServerWebRequestFunctions
{
	public int type;
		
	/// <summary>
	/// type is the only parameter and is read when the form is built.
	/// </summary>
	private GetBaseDataRequest(int type)
	{
		ReqFactoryDelegate  = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		
		this.type = type;
	}
	
	public static GetBaseDataRequest Create( int type )
	{
		return new GetBaseDataRequest( type );
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "GetBaseData.do";
		
		WWWForm form = new WWWForm( );
		// The int is sent as decimal text, so type 3 becomes "3".
		form.AddField("type", type.ToString());
		
		// "GetBaseData" matches the response's __type.
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "GetBaseData", funcs);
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
		return new GetBaseDataResponse();
	}
}

public class GetBaseDataResponse : ServerWebResponse
{
	public int tutorial_step;
	public MessageBase[] message_base;
	public CharacterBase[] character_base;
	public AbilityBase[] ability_base;
	public SkillBase[] skill_base;
	public ItemBase[] item_base;
	public BattlepieceBase[] battlepiece_base;
	public EvolveBase[] evolve_base;
	public TipsBase[] tips_base;
	public SocialAchievementBase social_base;
		
	/// <summary>
	/// Every table array starts as null and needs a null check before use. social_base starts as an
	/// empty SocialAchievementBase, so it is non-null even before parsing. tutorial_step starts at
	/// 0.
	/// </summary>
	public GetBaseDataResponse()
	{
		tutorial_step = 0;
		message_base = null;
		character_base = null;
		ability_base = null;
		skill_base = null;
		item_base = null;
		battlepiece_base = null;
		evolve_base = null;
		tips_base = null;
		social_base = new SocialAchievementBase();
		__type = "GetBaseData";
	}
	
	public override System.Collections.IEnumerator ParseResponse(Dictionary<string, System.Object> dictionary)
	{	
		var routine = ServerResponseParseHelper.ParseClass_GetBaseDataResponse(dictionary, this);
		while( true )
		{
			try
			{
				// Only MoveNext is in the try, because C# rejects yield return inside a try that
				// has a catch.
				if( routine.MoveNext() == false )
					break;
			}
			catch( System.Exception e )
			{
				// SetException stores the failure on the response and the loop ends without
				// rethrowing.
				SetException( e );
				break;
			}
			// Each step yields the inner routine object itself.
			yield return routine;
		}
	}
}

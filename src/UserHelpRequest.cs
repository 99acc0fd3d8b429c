/*
 * Posts qid and help_type to UserHelp.do and pairs the call with UserHelpResponse, whose comment
 * describes a helper list. The private constructor stores both ints and binds the factory
 * delegates. RequestFactory supplies NetworkContext.baseURL at call time, and
 * RequestFactory_Common builds the session-bound SIM request named "UserHelp".
 */
using UnityEngine;

public class UserHelpRequest : ServerWebRequestFunctions
{
	public int qid;
	public int help_type;
	private UserHelpRequest(int qid, int help_type)
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.qid = qid;
		this.help_type = help_type;
	}
	
	public static UserHelpRequest Create(int qid, int help_type)
	{
		return new UserHelpRequest(qid, help_type);
	}
	
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "UserHelp.do";
		WWWForm form = new WWWForm();
		// Both values go out as int.ToString text, so Create(12, 1) sends qid=12 and help_type=1.
		form.AddField("qid", qid.ToString());
		form.AddField("help_type", help_type.ToString());
		ServerWebRequest req = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "UserHelp", funcs);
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
		return new UserHelpResponse();
	}
	
}

/*
 * Defines six request and response pairs for the PvpBattleEntry, PvpBattleResult,
 * PvpFindBattleRival, PvpMedalShop and PvpMenu endpoints, plus MedalChange's sibling pattern. Each
 * request class copies its parameters into public fields at Create time. Only when RequestFactory
 * is invoked does it turn them into WWWForm fields and post to base URL plus endpoint name plus
 * ".do", flagged session-bound with server type SIM. Each response class starts from fixed
 * defaults and is populated by its ServerResponseParseHelper routine, stepped through by
 * ParseResponse. The name string given to ServerWebRequest always equals the response's __type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Parameters live in public fields that the private constructor copies in. They can still be
/// changed between Create and the moment RequestFactory builds the form, and the form uses whatever
/// values they hold then.
/// </summary>
public class PvpBattleEntryRequest : ServerWebRequestFunctions
{
    public int user_id;
	
	private PvpBattleEntryRequest(int user_id) {
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
        this.user_id = user_id;
	}
	public static PvpBattleEntryRequest Create( int user_id ) {
		return new PvpBattleEntryRequest( user_id );
	}
	/// <summary>
	/// Every call builds a new WWWForm and ServerWebRequest from the current field values. Nothing
	/// is cached, so two calls give two independent requests.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "PvpBattleEntry.do";
		WWWForm form = new WWWForm();
        form.AddField("user_id", user_id.ToString());
        ServerWebRequest ret = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "PvpBattleEntry", funcs);
        ret.sessionExist = true;
		ret.ServerType = SERVER_TYPE.SIM;	
		return ret;
	}
	/// <summary>
	/// Reads NetworkContext.baseURL at call time, not at Create time. RequestFactory_Common is the
	/// entry point when a different base URL is needed.
	/// </summary>
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory() {
        return new PvpBattleEntryResponse();
	}
}

public class PvpBattleEntryResponse : ServerWebResponse
{
    public BattleInformation battle_information;
	public BattlepieceData[] enemy_battlepiece;
    
	/// <summary>
	/// Whatever the parser does not assign keeps these values. That means enemy_battlepiece may
	/// still be null afterwards, while battle_information is never null.
	/// </summary>
	public PvpBattleEntryResponse() {
        battle_information = new BattleInformation();
		enemy_battlepiece = null;
		__type = "PvpBattleEntry";
	}
	
	/// <summary>
	/// After each step the helper completes, this yields the helper enumerator itself. The loop
	/// ends when MoveNext returns false, or when it throws, after the exception is handed to
	/// SetException.
	/// </summary>
	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_PvpBattleEntryResponse(dictionary,this);
		while(true) {
			try {
				if (!e.MoveNext())
					break;
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}
public class PvpBattleResultRequest : ServerWebRequestFunctions
{
    public int win;
    public int m1_clear;
    public int m2_clear;
    public int m3_clear;
	
	/// <summary>
	/// win and the three clear flags are stored unchecked. Any int, negatives included, reaches the
	/// form as its ToString text; for example, 1 becomes "1".
	/// </summary>
	private PvpBattleResultRequest(int win, int m1_clear, int m2_clear, int m3_clear) {
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
        this.win = win;
        this.m1_clear = m1_clear;
        this.m2_clear = m2_clear;
        this.m3_clear = m3_clear;
	}
	public static PvpBattleResultRequest Create( int win, int m1_clear, int m2_clear, int m3_clear ) {
		return new PvpBattleResultRequest( win, m1_clear, m2_clear, m3_clear );
	}
	/// <summary>
	/// The four fields are added in the order win, m1_clear, m2_clear, m3_clear, each under its own
	/// distinct key.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "PvpBattleResult.do";
		WWWForm form = new WWWForm();
        form.AddField("win", win.ToString());
        form.AddField("m1_clear", m1_clear.ToString());
        form.AddField("m2_clear", m2_clear.ToString());
        form.AddField("m3_clear", m3_clear.ToString());
        ServerWebRequest ret = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "PvpBattleResult", funcs);
        ret.sessionExist = true;
		ret.ServerType = SERVER_TYPE.SIM;	
		return ret;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory() {
        return new PvpBattleResultResponse();
	}
}

public class PvpBattleResultResponse : ServerWebResponse
{
    public PrizeData reward;
    public int get_medal;
    public PvpRankData before;
    public PvpRankData after;
    public MissionRewardData[] mission_reward;
    
	/// <summary>
	/// before and after are two separate PvpRankData instances, so filling one during parsing never
	/// changes the other. mission_reward alone starts null.
	/// </summary>
	public PvpBattleResultResponse() {
        reward = new PrizeData();
        get_medal = 0;
        before = new PvpRankData();
        after = new PvpRankData();		
        mission_reward = null;		
		__type = "PvpBattleResult";
	}
	
	/// <summary>
	/// SetException records the failure on the response object. The caller sees the enumerator end
	/// early rather than receiving the exception.
	/// </summary>
	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_PvpBattleResultResponse(dictionary,this);
		while(true) {
			try {
				if (!e.MoveNext())
					break;
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}

/// <summary>
/// Takes no parameters. The fields it depends on are the delegates bound in the constructor.
/// </summary>
public class PvpFindBattleRivalRequest : ServerWebRequestFunctions
{
	private PvpFindBattleRivalRequest() {
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
	}
	public static PvpFindBattleRivalRequest Create() {
		return new PvpFindBattleRivalRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "PvpFindBattleRival.do";
		// The WWWForm is created even though no field is added, so the ServerWebRequest
		// constructor gets the same argument list as in the endpoints that send data.
		WWWForm form = new WWWForm();
        ServerWebRequest ret = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "PvpFindBattleRival", funcs);
        ret.sessionExist = true;
		ret.ServerType = SERVER_TYPE.SIM;	
		return ret;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory() {
        return new PvpFindBattleRivalResponse();
	}
}

public class PvpFindBattleRivalResponse : ServerWebResponse
{
    public CardData card_data;
    public int user_rank;
    public int pvp_rank;
    public string user_name;
    public int user_id;
    
	/// <summary>
	/// user_name starts as string.Empty rather than null, so it can be read before or without a
	/// successful parse with no null check. The ints start at 0 and card_data is a fresh object.
	/// </summary>
	public PvpFindBattleRivalResponse() {
        card_data = new CardData();
        user_rank = 0;
        pvp_rank = 0;
        user_name = string.Empty;
        user_id = 0;
		__type = "PvpFindBattleRival";
	}
	
	/// <summary>
	/// Steps the helper parser one MoveNext at a time. The first exception stops parsing, and
	/// fields set before it keep their parsed values.
	/// </summary>
	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_PvpFindBattleRivalResponse(dictionary,this);
		while(true) {
			try {
				if (!e.MoveNext())
					break;
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}

/// <summary>
/// Parameterless like PvpFindBattleRivalRequest. Only the endpoint name, the request name and the
/// response type differ.
/// </summary>
public class PvpMedalShopRequest : ServerWebRequestFunctions
{
	private PvpMedalShopRequest() {
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
	}
	public static PvpMedalShopRequest Create() {
		return new PvpMedalShopRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Posts an empty form to PvpMedalShop.do under the session flag and server type SIM.
		string url = stBaseURL + "PvpMedalShop.do";
		WWWForm form = new WWWForm();
        ServerWebRequest ret = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "PvpMedalShop", funcs);
        ret.sessionExist = true;
		ret.ServerType = SERVER_TYPE.SIM;	
		return ret;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory() {
        return new PvpMedalShopResponse();
	}
}

public class PvpMedalShopResponse : ServerWebResponse
{
    public MedalShopLineupData[] list;
    public int medal_num;
    public long reset_time;
    
	/// <summary>
	/// list starts null, so a response that was never parsed, or failed before the list was set,
	/// has no lineup array at all rather than an empty one. reset_time is held as a long.
	/// </summary>
	public PvpMedalShopResponse() {
        list = null;
		medal_num = 0;
        reset_time = 0;
		__type = "PvpMedalShop";
	}
	
	/// <summary>
	/// The try covers only MoveNext, because C# forbids yield return inside a try with a catch. A
	/// thrown exception becomes SetException plus an early end.
	/// </summary>
	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_PvpMedalShopResponse(dictionary,this);
		while(true) {
			try {
				if (!e.MoveNext())
					break;
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}

/// <summary>
/// Parameterless. The constructor's only job is binding RequestFactory and ResponseFactory to the
/// inherited delegates.
/// </summary>
public class PvpMenuRequest : ServerWebRequestFunctions
{
	private PvpMenuRequest() {
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
	}
	public static PvpMenuRequest Create() {
		return new PvpMenuRequest();
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// As in the other endpoints, the name is concatenated directly onto stBaseURL.
		string url = stBaseURL + "PvpMenu.do";
		WWWForm form = new WWWForm();
        ServerWebRequest ret = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "PvpMenu", funcs);
        ret.sessionExist = true;
		ret.ServerType = SERVER_TYPE.SIM;	
		return ret;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory() {
        return new PvpMenuResponse();
	}
}

public class PvpMenuResponse : ServerWebResponse
{
    public CardData[] card_data;
    public PartyData party_data;
    public string rule_url;
    public PvpRankData pvp_data;
    public int medal_num;
    public Mission[] mission;
    
	/// <summary>
	/// Of the six fields, only the two arrays, card_data and mission, can be null after
	/// construction. The others are non-null objects, an empty string or 0.
	/// </summary>
	public PvpMenuResponse() {
        card_data = null;
        party_data = new PartyData();
        rule_url = string.Empty;
        pvp_data = new PvpRankData();
        medal_num = 0;
        mission = null;
		__type = "PvpMenu";
	}
	
	/// <summary>
	/// Exceptions from ParseClass_PvpMenuResponse are stored with SetException, and parsing stops
	/// at that step.
	/// </summary>
	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_PvpMenuResponse(dictionary,this);
		while(true) {
			try {
				if (!e.MoveNext())
					break;
			}
			catch (System.Exception ex) {
				SetException(ex);
				break;
			}
			yield return e;
		}
	}
}

/*
 * Defines the form posts to QuestEntry, QuestResult, RaidEntry and RaidFriendHelpCall, and the
 * objects their replies are parsed into. Each request class stores its Create arguments in public
 * fields. Its RequestFactory writes them as WWWForm fields and posts to the base URL plus endpoint
 * name plus ".do", marked session-bound with server type SIM. Each response class sets defaults
 * and a __type equal to the request name. ParseResponse then steps through the matching
 * ServerResponseParseHelper routine, and the first exception is stored with SetException.
 * RaidFriendHelpCall is the only request here that sends an array, as a repeated form field.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class QuestEntryRequest : ServerWebRequestFunctions
{
    public int qid;
    public int type;
    public int fid;
    public int pt;
	
	/// <summary>
	/// qid, type, fid and pt are stored exactly as given. No range or sign is checked here, so any
	/// int value reaches the form.
	/// </summary>
	private QuestEntryRequest(int qid, int type, int fid, int pt) {
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
        this.qid = qid;
        this.type = type;
        this.fid = fid;
        this.pt = pt;
	}
	public static QuestEntryRequest Create( int qid, int type, int fid, int pt ) {
		return new QuestEntryRequest( qid, type, fid, pt );
	}
	/// <summary>
	/// Builds the form from the field values at call time. Changing qid after Create but before
	/// this runs changes what is sent.
	/// </summary>
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "QuestEntry.do";
		WWWForm form = new WWWForm();
        form.AddField("qid", qid.ToString());
        form.AddField("type", type.ToString());
        form.AddField("fid", fid.ToString());
        form.AddField("pt", pt.ToString());
        ServerWebRequest ret = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "QuestEntry", funcs);
        ret.sessionExist = true;
		ret.ServerType = SERVER_TYPE.SIM;	
		return ret;
	}
	/// <summary>
	/// Supplies NetworkContext.baseURL as read now. Use RequestFactory_Common directly to send the
	/// same fields to another base URL.
	/// </summary>
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory() {
        return new QuestEntryResponse();
	}
}

public class QuestEntryResponse : ServerWebResponse
{
    public BattleInformation battle_information;
    public DramaData drama;
    public EpisodeTitleData title;
    public int cp_num;
    public int revive_item_num;
    public TimeRecoverData[] time_recover;
    
	/// <summary>
	/// Nested objects start as fresh, empty instances and time_recover as null. A reply parsed only
	/// in part leaves the remaining fields at these values.
	/// </summary>
	public QuestEntryResponse() {
        battle_information = new BattleInformation();
        drama = new DramaData();
        cp_num = 0;
        revive_item_num = 0;
        time_recover = null;		
        title = new EpisodeTitleData();
		__type = "QuestEntry";
	}
	
	/// <summary>
	/// MoveNext sits alone in the try, because C# rejects yield return inside a try with a catch.
	/// The helper enumerator itself is yielded after each completed step.
	/// </summary>
	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_QuestEntryResponse(dictionary,this);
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
public class QuestResultRequest : ServerWebRequestFunctions
{
    public int qid;
    public int res;
    public int m1_clear;
    public int m2_clear;
    public int m3_clear;
    public int damage;
	
	/// <summary>
	/// Six ints with no checks: each one is copied to its field and later written as its decimal
	/// text.
	/// </summary>
	private QuestResultRequest(int qid, int res, int m1_clear, int m2_clear, int m3_clear, int damage) {
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
        this.qid = qid;
        this.res = res;
        this.m1_clear = m1_clear;
        this.m2_clear = m2_clear;
        this.m3_clear = m3_clear;
        this.damage = damage;
	}
	/// <summary>
	/// All six parameters are int, so passing them in the wrong order, for example damage in place
	/// of m1_clear, compiles without complaint and sends the wrong keys' values.
	/// </summary>
	public static QuestResultRequest Create( int qid, int res, int m1_clear, int m2_clear, int m3_clear, int damage ) {
		return new QuestResultRequest( qid, res, m1_clear, m2_clear, m3_clear, damage );
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// Fields go in the order qid, res, m1_clear, m2_clear, m3_clear, damage. Each key appears
		// once.
		string url = stBaseURL + "QuestResult.do";
		WWWForm form = new WWWForm();
        form.AddField("qid", qid.ToString());
        form.AddField("res", res.ToString());
        form.AddField("m1_clear", m1_clear.ToString());
        form.AddField("m2_clear", m2_clear.ToString());
        form.AddField("m3_clear", m3_clear.ToString());
        form.AddField("damage", damage.ToString());
        ServerWebRequest ret = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "QuestResult", funcs);
        ret.sessionExist = true;
		ret.ServerType = SERVER_TYPE.SIM;	
		return ret;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory() {
        return new QuestResultResponse();
	}
}

public class QuestResultResponse : ServerWebResponse
{
    public int add_exp;
    public int add_card_exp;
    public int add_friendship_exp;
    public int add_gold;
    public PartyData party;
    public FriendData friend;
    public UserData user_data_before;
    public UserData user_data_after;
    public int next_map_area_id;
    public DramaData drama;
    public CardData[] card_before;
    public CardData[] card_after;
    public MissionRewardData[] mission_reward;
    public CardData[] drop_card_list;
    public BattlepieceData[] drop_battlepiece_list;
    public PrizeData[] drop_prize_list;
    public PrizeData[] clear_reward;
    public int is_appear_raid_boss;
    public OpenQuestShowInfo[] open_character_quest_list;
    public ResultEventData[] result_event;
    public int quest_character_id;
    public int open_ability_id;
    public int is_present;
    
	/// <summary>
	/// The before and after UserData are distinct instances, while card_before and card_after start
	/// null. Flags such as is_appear_raid_boss and is_present are ints defaulting to 0, not bools,
	/// so code compares them as numbers.
	/// </summary>
	public QuestResultResponse() {
        add_exp = 0;
        add_card_exp = 0;
        add_friendship_exp = 0;
        add_gold = 0;
        party = new PartyData();
        friend = new FriendData();
        user_data_before = new UserData();
        user_data_after = new UserData();
        next_map_area_id = 0;
        drama = new DramaData();
        card_before = null;
        card_after = null;
        mission_reward = null;
        drop_card_list = null;
        drop_battlepiece_list = null;
        drop_prize_list = null;
        clear_reward = null;
        is_appear_raid_boss = 0;
        open_character_quest_list = null;
        result_event = null;
        quest_character_id = 0;
        open_ability_id = 0;
        is_present = 0;
		__type = "QuestResult";
	}
	
	/// <summary>
	/// If the parser throws partway through this large response, fields filled before the failing
	/// step keep their parsed values and the rest keep the constructor defaults.
	/// </summary>
	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_QuestResultResponse(dictionary,this);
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
public class RaidEntryRequest : ServerWebRequestFunctions
{
    public long raid_boss_id;
    public int use_power;
    public int fid;
    public int pt;
	
	/// <summary>
	/// raid_boss_id is a long while the other three are int. ToString writes every digit, so a
	/// value such as 5000000000, beyond the int range, is sent in full as "5000000000".
	/// </summary>
	private RaidEntryRequest(long raid_boss_id, int use_power, int fid, int pt) {
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
        this.raid_boss_id = raid_boss_id;
        this.use_power = use_power;
        this.fid = fid;
        this.pt = pt;
	}
	public static RaidEntryRequest Create( long raid_boss_id, int use_power, int fid, int pt ) {
		return new RaidEntryRequest( raid_boss_id, use_power, fid, pt );
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		// The raid endpoint is built the same way: name appended to stBaseURL with no separator
		// added.
		string url = stBaseURL + "RaidEntry.do";
		WWWForm form = new WWWForm();
        form.AddField("raid_boss_id", raid_boss_id.ToString());
        form.AddField("use_power", use_power.ToString());
        form.AddField("fid", fid.ToString());
        form.AddField("pt", pt.ToString());
        ServerWebRequest ret = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "RaidEntry", funcs);
        ret.sessionExist = true;
		ret.ServerType = SERVER_TYPE.SIM;	
		return ret;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory() {
        return new RaidEntryResponse();
	}
}

public class RaidEntryResponse : ServerWebResponse
{
    public BattleInformation battle_information;
    public RaidSupportAttackData[] support_attack_list;
    
	/// <summary>
	/// support_attack_list stays null unless the parser assigns it, so readers must handle a null
	/// array. battle_information is never null.
	/// </summary>
	public RaidEntryResponse() {
        battle_information = new BattleInformation();		
        support_attack_list = null;		
		__type = "RaidEntry";
	}
	
	/// <summary>
	/// A parser exception is recorded through SetException and ends iteration. Nothing is rethrown.
	/// </summary>
	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_RaidEntryResponse(dictionary,this);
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
public class RaidFriendHelpCallRequest : ServerWebRequestFunctions
{
    public int[] friend_id_list;
	
	/// <summary>
	/// Only the array reference is stored, not a copy. Edits to the caller's array made before
	/// RequestFactory runs appear in the posted form.
	/// </summary>
	private RaidFriendHelpCallRequest(int[] friend_id_list) {
		ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(RequestFactory);
		RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ResponseFactory);
        this.friend_id_list = friend_id_list;
	}
	public static RaidFriendHelpCallRequest Create( int[] friend_id_list ) {
		return new RaidFriendHelpCallRequest( friend_id_list );
	}
	public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
	{
		string url = stBaseURL + "RaidFriendHelpCall.do";
		WWWForm form = new WWWForm();
        // Each element is added under the same key, so {3, 7} posts friend_id_list=3 and
        // friend_id_list=7. A null or empty array skips the loop, and the request still posts,
        // with no friend_id_list field at all.
        if (friend_id_list != null && friend_id_list.Length > 0) {
            foreach (int element in friend_id_list) {
                form.AddField("friend_id_list", element.ToString());
            }
        }
        ServerWebRequest ret = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "RaidFriendHelpCall", funcs);
        ret.sessionExist = true;
		ret.ServerType = SERVER_TYPE.SIM;	
		return ret;
	}
	public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
	{
		return RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
	}
	public static ServerWebResponse ResponseFactory() {
        return new RaidFriendHelpCallResponse();
	}
}

public class RaidFriendHelpCallResponse : ServerWebResponse
{
    
	/// <summary>
	/// Declares no data fields. A successful parse adds nothing beyond what ServerWebResponse
	/// itself holds, so __type is the only thing set here.
	/// </summary>
	public RaidFriendHelpCallResponse() {		
		__type = "RaidFriendHelpCall";
	}
	
	/// <summary>
	/// Same stepping pattern as the other responses: the helper runs one MoveNext at a time, and
	/// the first exception goes to SetException.
	/// </summary>
	public override IEnumerator ParseResponse( Dictionary<string, object> dictionary)
	{
		IEnumerator e = ServerResponseParseHelper.ParseClass_RaidFriendHelpCallResponse(dictionary,this);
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

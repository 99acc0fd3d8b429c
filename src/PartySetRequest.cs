/// <summary>
/// パーティーデータを編集する
/// </summary>
public class PartySetRequest : ServerWebRequestFunctions
{
	/// <summary>
	/// Sent as main_party, alongside five party blocks numbered 0 to 4. Each block holds an int
	/// leader and six long slots named _0 to _5.
	/// </summary>
	public int main_party;
	public int party0_leader;
	public long party0_0;
	public long party0_1;
	public long party0_2;
	public long party0_3;
	public long party0_4;
	public long party0_5;
	public int party1_leader;
	public long party1_0;
	public long party1_1;
	public long party1_2;
	public long party1_3;
	public long party1_4;
	public long party1_5;
	public int party2_leader;
	public long party2_0;
	public long party2_1;
	public long party2_2;
	public long party2_3;
	public long party2_4;
	public long party2_5;
	public int party3_leader;
	public long party3_0;
	public long party3_1;
	public long party3_2;
	public long party3_3;
	public long party3_4;
	public long party3_5;
	public int party4_leader;
	public long party4_0;
	public long party4_1;
	public long party4_2;
	public long party4_3;
	public long party4_4;
	public long party4_5;

	/// <summary>
	/// Takes 36 positional parameters in the same order as the fields: main_party, then for each of
	/// parties 0 to 4 the leader followed by slots 0 to 5. Thirty of the parameters are long, so
	/// swapping two slot arguments still compiles and quietly changes what is posted. The delegates
	/// are wired before the values are stored. That order does not matter, because nothing reads
	/// the fields until RequestFactory runs.
	/// </summary>
	private PartySetRequest( int main_party,int party0_leader,long party0_0,long party0_1,long party0_2,long party0_3,long party0_4,long party0_5,int party1_leader,long party1_0,long party1_1,long party1_2,long party1_3,long party1_4,long party1_5,int party2_leader,long party2_0,long party2_1,long party2_2,long party2_3,long party2_4,long party2_5,int party3_leader,long party3_0,long party3_1,long party3_2,long party3_3,long party3_4,long party3_5,int party4_leader,long party4_0,long party4_1,long party4_2,long party4_3,long party4_4,long party4_5 )
	{
		ReqFactoryDelegate = RequestFactory;
		RespFactoryDelegate = ResponseFactory;
		this.main_party = main_party;
		this.party0_leader = party0_leader;
		this.party0_0 = party0_0;
		this.party0_1 = party0_1;
		this.party0_2 = party0_2;
		this.party0_3 = party0_3;
		this.party0_4 = party0_4;
		this.party0_5 = party0_5;
		this.party1_leader = party1_leader;
		this.party1_0 = party1_0;
		this.party1_1 = party1_1;
		this.party1_2 = party1_2;
		this.party1_3 = party1_3;
		this.party1_4 = party1_4;
		this.party1_5 = party1_5;
		this.party2_leader = party2_leader;
		this.party2_0 = party2_0;
		this.party2_1 = party2_1;
		this.party2_2 = party2_2;
		this.party2_3 = party2_3;
		this.party2_4 = party2_4;
		this.party2_5 = party2_5;
		this.party3_leader = party3_leader;
		this.party3_0 = party3_0;
		this.party3_1 = party3_1;
		this.party3_2 = party3_2;
		this.party3_3 = party3_3;
		this.party3_4 = party3_4;
		this.party3_5 = party3_5;
		this.party4_leader = party4_leader;
		this.party4_0 = party4_0;
		this.party4_1 = party4_1;
		this.party4_2 = party4_2;
		this.party4_3 = party4_3;
		this.party4_4 = party4_4;
		this.party4_5 = party4_5;
	}

	/// <summary>
	/// Forwards all 36 arguments to the private constructor unchanged and in the same order. This
	/// is the only way to build the request from outside.
	/// </summary>
	public static PartySetRequest Create(int main_party,int party0_leader,long party0_0,long party0_1,long party0_2,long party0_3,long party0_4,long party0_5,int party1_leader,long party1_0,long party1_1,long party1_2,long party1_3,long party1_4,long party1_5,int party2_leader,long party2_0,long party2_1,long party2_2,long party2_3,long party2_4,long party2_5,int party3_leader,long party3_0,long party3_1,long party3_2,long party3_3,long party3_4,long party3_5,int party4_leader,long party4_0,long party4_1,long party4_2,long party4_3,long party4_4,long party4_5 )
	{
		return new PartySetRequest( main_party, party0_leader, party0_0, party0_1, party0_2, party0_3, party0_4, party0_5, party1_leader, party1_0, party1_1, party1_2, party1_3, party1_4, party1_5, party2_leader, party2_0, party2_1, party2_2, party2_3, party2_4, party2_5, party3_leader, party3_0, party3_1, party3_2, party3_3, party3_4, party3_5, party4_leader, party4_0, party4_1, party4_2, party4_3, party4_4, party4_5 );
	}

	//================================================================================
	// request processings
	//================================================================================
	public ServerWebRequest RequestFactory_Common( ServerResponseDelegate rspDelegate,
										ServerResponseDelegate rspErrDelegate,
										ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
										ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
										ServerWebRequestFunctions funcs,
										string stBaseURL )
	{
		// The base and "PartySet.do" are concatenated directly, so "B/" gives "B/PartySet.do".
		string stURL = stBaseURL + "PartySet.do";
		
		UnityEngine.WWWForm cForm = new UnityEngine.WWWForm();
		// Each field becomes one form field under its own name, formatted with ToString. For
		// example, main_party 1 and party0_leader 2 post main_party=1 and party0_leader=2. The
		// values are read here, when the request is built, so changes to the public fields after
		// Create but before RequestFactory runs are what the server receives.
		cForm.AddField( "main_party", main_party.ToString() );
		// Each party block posts its leader first and then slots 0 to 5 in order. Adding a slot or
		// a party means adding a field, a constructor parameter, a Create parameter and an
		// AddField line, all kept in the same order.
		cForm.AddField( "party0_leader", party0_leader.ToString() );
		cForm.AddField( "party0_0", party0_0.ToString() );
		cForm.AddField( "party0_1", party0_1.ToString() );
		cForm.AddField( "party0_2", party0_2.ToString() );
		cForm.AddField( "party0_3", party0_3.ToString() );
		cForm.AddField( "party0_4", party0_4.ToString() );
		cForm.AddField( "party0_5", party0_5.ToString() );
		cForm.AddField( "party1_leader", party1_leader.ToString() );
		cForm.AddField( "party1_0", party1_0.ToString() );
		cForm.AddField( "party1_1", party1_1.ToString() );
		cForm.AddField( "party1_2", party1_2.ToString() );
		cForm.AddField( "party1_3", party1_3.ToString() );
		cForm.AddField( "party1_4", party1_4.ToString() );
		cForm.AddField( "party1_5", party1_5.ToString() );
		cForm.AddField( "party2_leader", party2_leader.ToString() );
		cForm.AddField( "party2_0", party2_0.ToString() );
		cForm.AddField( "party2_1", party2_1.ToString() );
		cForm.AddField( "party2_2", party2_2.ToString() );
		cForm.AddField( "party2_3", party2_3.ToString() );
		cForm.AddField( "party2_4", party2_4.ToString() );
		cForm.AddField( "party2_5", party2_5.ToString() );
		cForm.AddField( "party3_leader", party3_leader.ToString() );
		cForm.AddField( "party3_0", party3_0.ToString() );
		cForm.AddField( "party3_1", party3_1.ToString() );
		cForm.AddField( "party3_2", party3_2.ToString() );
		cForm.AddField( "party3_3", party3_3.ToString() );
		cForm.AddField( "party3_4", party3_4.ToString() );
		cForm.AddField( "party3_5", party3_5.ToString() );
		// Party 4 is the last block. The form ends with 36 fields in all: main_party plus five
		// blocks of seven.
		cForm.AddField( "party4_leader", party4_leader.ToString() );
		cForm.AddField( "party4_0", party4_0.ToString() );
		cForm.AddField( "party4_1", party4_1.ToString() );
		cForm.AddField( "party4_2", party4_2.ToString() );
		cForm.AddField( "party4_3", party4_3.ToString() );
		cForm.AddField( "party4_4", party4_4.ToString() );
		cForm.AddField( "party4_5", party4_5.ToString() );
		
		// The "PartySet" tag matches the __type set by PartySetResponse.
		ServerWebRequest cServerWebRequest = new ServerWebRequest( stURL, cForm,
							 rspDelegate, rspErrDelegate,
							 errmsgHandler, errmsgHandlerFatal, "PartySet", funcs );
		// Sets sessionExist to true, as every request here does except CommonGetBchPlayerParam.
		cServerWebRequest.sessionExist = true;
		cServerWebRequest.ServerType = SERVER_TYPE.SIM;

		return cServerWebRequest;
	}

	public ServerWebRequest RequestFactory( ServerResponseDelegate rspDelegate,
										ServerResponseDelegate rspErrDelegate,
										ServerWebAccessManager.ErrorMessageHandler errmsgHandler,
										ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal,
										ServerWebRequestFunctions funcs )
	{
		// Supplies NetworkContext.baseURL as read at the time of the call.
		return RequestFactory_Common( rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL );
	}

	//================================================================================
	// response processings
	//================================================================================
	public static ServerWebResponse ResponseFactory()
	{
		// The matching response declares no data fields of its own.
		return new PartySetResponse();
	}
}

namespace ServerDataDefine
{
	/// <summary>
	/// Base of the objects that the generated parse helpers fill from a server response
	/// (TournamentDetail, TournamentPartyData ...).
	/// </summary>
	public class ServerObjectBase
	{
	}
}

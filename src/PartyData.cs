/// <summary>
/// パーティデータ
/// </summary>
public class PartyData
{
	public long[] member;
	/// <summary>
	/// An index into member, so it must stay within its bounds.
	/// </summary>
	public int leader_index;
}

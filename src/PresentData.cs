/// <summary>
/// プレゼントデータ
/// </summary>
public class PresentData
{
	public long present_id;
	public string message;
	/// <summary>
	/// type, id and num have the same names and types as the three fields of PrizeData.
	/// </summary>
	public int type;
	public int id;
	public int num;
	public string name;
}

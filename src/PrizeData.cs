/// <summary>
/// 報酬データ
/// </summary>
public class PrizeData
{
	public int type;
	public int id;
	public int num;
}

/* 
 * 次にやるべきことを表示するリストページ用の定義
*/
public class LoginStamp
{
	public string title;
	public int type;
	public string banner_image;
	public int day_num;
	/// <summary>
	/// today_bonus and tommorow_bonus each hold PrizeData entries and stay null until assigned.
	/// </summary>
	public PrizeData[] today_bonus;
	public PrizeData[] tommorow_bonus;
	public string term;
	/*
	* 本日ログイン条件
	*/
	/*
	* 明日ログイン条件
	*/
}

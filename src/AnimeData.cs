/// <summary>
/// アニメデータ
/// </summary>
public class AnimeData
{
	/// <summary>
	/// Fields are public with no checks; they stay 0 or null until filled.
	/// </summary>
	public int id;
	public string title;
	public int legion;
	public string outline;
	public string thumbnail;
	public int pub_flg;
}

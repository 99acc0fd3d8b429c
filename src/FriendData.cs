/// <summary>
/// フレンドデータ
/// </summary>
public class FriendData
{
	public int user_id;				//ユーザーＩＤ
	public string name;					//フレンド名ユーザー名
	public int rank;					//フレンドランク
	public long last_time;
	public string user_message;
	public int is_follow;

	/// <summary>
	/// The card this friend shows.
	/// </summary>
	public CardData card;
}

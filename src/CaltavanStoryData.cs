/*
 * サクセスストーリーデータ定義
 */
public class CaltavanStoryData {
	public string	xss_name;			//サクセスストーリーの名前
	public int		quest_id;			//クエストＩＤ
	public int		character_id;		//キャラクターＩＤ
	public int		area_id;			//出現エリアＩＤ
	public int		place_id;			//出現プレイスＩＤ

	public QuestShowInfo	quest_info;	//クエスト情報
	/// <summary>
	/// Both open flags are ints; quest_info holds the display names.
	/// </summary>
	public int				is_quest_open;		//クエストオープンフラグ
	public int				is_area_open;		//エリアオープンフラグ
}

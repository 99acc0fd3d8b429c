/// <summary>
/// エピソードデータ
/// </summary>
public class EpisodeData
{
	public int episode_id;				//エピソードＩＤ
	public string episode_name;			//エピソード名
	public int is_clear;				//クリアフラグ
	public StageData[] stage;
	/*
	 * ステージ情報
	*/
}

public class StageData
{
	public int quest_id;				//クエストＩＤ
	public int is_clear;				//クリアフラグ
	public string title;				//タイトル名
}

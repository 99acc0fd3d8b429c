/*
 * 現在のレイドバトル情報
*/
public class RaidEventInfo
{
		public int raid_id;
		public string banner_image_file;
		public int limit_type;
		/// <summary>
		/// limit_list is an int array that stays null until assigned.
		/// </summary>
		public int[] limit_list;
		public int limit_select;
		public int batch_count;
}

/// <summary>
/// レイドバトルデータ
/// </summary>
public class RaidBossData
{
	public long raid_boss_id;					//レイドバトルエネミーＩＤ
	public int raid_boss_level;					//レイドバトルエネミーレベル
	public int raid_boss_hp;					//現在のレイドバトルエネミーＨＰ
	public int raid_boss_max_hp;				//レイドバトルエネミー最大ＨＰ
	public int raid_boss_character_id;			//キャラクター指定
	public long time;
	public string owner_user_name;				//勝利報酬の使用者名
	public int friend_help_flag;				//是非募集フラグ：0=募集しない/1=募集する
	/*
	 * レイドバトル救援者情報
	 */
	public RaidHelperData[] helper_list;
}

/// <summary>
/// One entry of RaidBossData.helper_list: a helper's user name and a damage value.
/// </summary>
public class RaidHelperData
{
	public string user_name;
	public int damage;
}

/// <summary>
/// Pairs a user name with a full BattleCharacterData, the same type used for party and enemy
/// entries in BattleInformation.
/// </summary>
public class RaidSupportAttackData
{
	public string user_name;
	public BattleCharacterData character_data;
}

/*
 * Wraps a raid boss record with a result code that stays -1 until an outcome is set.
 * setRaidBossData copies the incoming record's eight fields one by one into the held record.
 */
using ellania.RaidBoss;

namespace ellania.RaidBoss
{
	public class CustomRaidBossData{
		// レイドボスの情報
		public RaidBossData raid_boss_data_ = new RaidBossData();
		
		// 結果(0:SUCCESS 1:FAIL)
		public int result_ = -1;
		
		// 情報設定用メソッド
		public void setRaidBossData( RaidBossData in_raid_data ){
			// Fields not listed here keep their previous values.
			this.raid_boss_data_.friend_help_flag		= in_raid_data.friend_help_flag;
			this.raid_boss_data_.helper_list			= in_raid_data.helper_list;
			this.raid_boss_data_.owner_user_name		= in_raid_data.owner_user_name;
			this.raid_boss_data_.raid_boss_character_id	= in_raid_data.raid_boss_character_id;
			this.raid_boss_data_.raid_boss_hp			= in_raid_data.raid_boss_hp;
			this.raid_boss_data_.raid_boss_id			= in_raid_data.raid_boss_id;
			this.raid_boss_data_.raid_boss_level		= in_raid_data.raid_boss_level;
			this.raid_boss_data_.raid_boss_max_hp		= in_raid_data.raid_boss_max_hp;
		}
	}
}

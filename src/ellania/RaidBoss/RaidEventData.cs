/*
 * Raid event state; RaidBossMain allows pursuit only when is_enable_support_attack is above zero.
 */
namespace ellania.RaidBoss
{
	public class RaidEventData {
		// レイド初期データ
		public RaidEventInfo event_info;
		// 撃破カウンター
		public int defeat_count;
		// 次の報酬
		public int next_reward_count;
		// 追撃指示の有効フラグ
		public int is_enable_support_attack;
	}
}

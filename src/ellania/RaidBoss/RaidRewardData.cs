/*
 * Raid reward result: owner and entry coin amounts, their total, per-helper damage data and flags.
 * setRaidResult displays these and sums the helper damage.
 */
using ellania.RaidBoss;

namespace ellania.RaidBoss
{
	public class RaidRewardData {
		// 発見報酬量
		public int owner_reward_coin_event_num;
		// 参加報酬量
		public int entry_reward_coin_event_num;
		// 取得した報酬の合計量
		public int total_coin_event_num;
		// 参加者の情報
		public RaidHelperData[] helper_list;
		// 撃破カウンター
		public int defeat_count;
		// 発見報酬を取得したかどうか？
		public int is_get_owner_defeat_reward;
		// 参加報酬を取得したかどうか？
		public int is_get_helper_defeat_reward;
	}
}

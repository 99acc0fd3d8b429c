/*
 * A list row for one raid boss. setItem fills in the level, the hp as current/max and the owner,
 * and hides the total reward count; setItemTotalReword shows that count again afterwards. A click
 * plays the select sound, stores this row's data in RaidBossMain and then sends Select to its FSM,
 * so the selection is in place before the FSM event runs.
 */
using UnityEngine;

namespace ellania.RaidBoss
{
	/// <summary>
	/// One raid boss row: level, hp and owner. A click selects the boss and sends
	/// "Select" to the raid FSM.
	/// </summary>
	public class RaidBossItem : BaseItem<RaidBossData>
	{
		[SerializeField]
		private TextMesh level_ = null;
		[SerializeField]
		private TextMesh hp_ = null;
		[SerializeField]
		private TextMesh owner_name_ = null;
		[SerializeField]
		private TextMesh total_reword_ = null;
		[SerializeField]
		private int height_ = 160;

		private RaidBossData raid_boss_data_ = null;

		public override int getHeight()
		{
			return height_;
		}

		public override void setItem(RaidBossData in_item)
		{
			raid_boss_data_ = in_item;
			if (level_ != null) level_.text = "Lv" + in_item.raid_boss_level;
			if (hp_ != null) hp_.text = in_item.raid_boss_hp + "/" + in_item.raid_boss_max_hp;
			if (owner_name_ != null) owner_name_.text = in_item.owner_user_name;
			// Hidden on every setItem, so a count from an earlier call never stays visible for new
			// data.
			if (total_reword_ != null) total_reword_.gameObject.SetActive(false);
		}

		public void setItemTotalReword(int in_num)
		{
			if (total_reword_ != null)
			{
				total_reword_.gameObject.SetActive(true);
				total_reword_.text = "×" + in_num;
			}
		}

		protected override void onClick()
		{
			RaidBossMain main = Singleton<RaidBossMain>.instance;
			main.playSe("select");
			main.setSelectRaidBossData(raid_boss_data_);
			main.main_fsm.SendEvent("Select");
		}
	}
}

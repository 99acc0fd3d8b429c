/*
 * Spawns one mission item per mission in the current battle information, and later re-checks each
 * mission against the party and player data. SetMissionItem must run first: it caches battle_info_
 * and fills list_ in mission order, and PlayMissionClearCheck indexes list_ by the same position.
 * IsCheckEnd returns true when there are no items or when every item's timer has run out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle
{
	public class BattleResultMissionItemCtrl : MonoBehaviour
	{
		[SerializeField]
		private GameObject prefab_;

		/// <summary>
		/// Horizontal spacing: the missions sit at -offset, 0 and +offset, which is -210, 0 and 210
		/// by default.
		/// </summary>
		[SerializeField]
		private float offset_value_ = 210.0f;

		private BattleInformation battle_info_;

		private List<BattleResultMissionItem> list_ = new List<BattleResultMissionItem>();


		public void PlayMissionClearCheck()
		{
			PlayCheckMissionItem();
		}

		public void SetMissionItem()
		{
			SetItem();
		}

		public bool IsCheckEnd()
		{
			if (list_.Count == 0) return true;

			foreach (BattleResultMissionItem item in list_)
			{
				if (!item.isEnd())
				{
					return false;
				}
			}
			return true;
		}
		
		private void SetItem()
		{
			// クエストの情報取得 
			battle_info_ = GameSystem.instance.game_data.battle_infomation_;
			if (battle_info_ == null) return;

			// このクエストにクエストミッションはあり？ 
			if (battle_info_.mission.Length != 0)
			{
				// ミッションのクリア分表示 
				Mission[] missionArray = battle_info_.mission;
				for (int i = 0; i < missionArray.Length; i++)
				{
					Mission item = missionArray[i];

					GameObject new_obj = UnityEngine.Object.Instantiate(prefab_) as GameObject;
					new_obj.transform.parent = this.transform;

					Vector3 pos = new Vector3();
					// Only three slots have positions; a fourth mission logs an error and stays at
					// the origin.
					switch (i)
					{
						case 0:
							pos.x = -offset_value_;
							break;
						case 1:
							pos.x = 0;
							break;
						case 2:
							pos.x = +offset_value_;
							break;
						default:
							Debug.LogError("-- out of range ! --");
							break;
					}
					new_obj.transform.localPosition = pos;

					BattleResultMissionItem itemCtr = new_obj.GetComponent<BattleResultMissionItem>();
					itemCtr.setMissionText(item.mission_title);
					
					// クリアしていた場合 
					if (item.is_clear != 0)
					{
						// Missions cleared earlier are marked here, so setMissionClearParam leaves
						// them unchanged later.
						itemCtr.setClear(i);
					}
					
					list_.Add(itemCtr);
				}
			}
		}

		private void PlayCheckMissionItem()
		{
			Mission[] missionArray = battle_info_.mission;
			for (int i = 0; i < missionArray.Length; i++)
			{
				// list_[i] matches missionArray[i] because SetItem added one item per mission, in
				// order.
				bool enabled = MissionUtility.Check(missionArray[i], battle_info_.party, BattleScene.instance.player_data);
				list_[i].setMissionClearParam(i, enabled);
			}
		}
	}
}

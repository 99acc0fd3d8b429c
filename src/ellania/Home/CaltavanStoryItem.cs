/*
 * One row of the Caltavan story list, plus the list that holds these rows. setItem fills the texts
 * and character icon from a CaltavanStoryData and decides whether the row is open. It greys the go
 * button when the row is locked. _push on a locked row stores an unlock message on HomeMain and
 * sends "NotOpen" to the CaltavanStory sub-FSM. On an open row it passes the area, place and quest
 * ids to the map scene. CaltavanStoryList can switch the button collider on every row.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Home
{
	public class CaltavanStoryItem : BaseItem<CaltavanStoryData>
	{
		#region serialize_field
		//============================================================================
		[SerializeField] private TextMesh caltavan_story_name_;
		[SerializeField] private TextMesh caltavan_story_quest_name_;
		[SerializeField] private ItemIcon character_icon_;
		//============================================================================
		[SerializeField] private tk2dSprite go_button_;
		[SerializeField] private BoxCollider2D collider_;
		#endregion
		//============================================================================

		private CaltavanStoryData caltavan_data_;
		
		/// <summary>
		/// Serialized row height, 300 unless set in the inspector, returned by getHeight.
		/// </summary>
		[SerializeField] private int height_ = 300;
		//============================================================================

		private bool is_open_ = false;
		public override int getHeight()
		{
			return height_;
		}

		public override void setItem(CaltavanStoryData in_item)
		{
			caltavan_data_ = in_item;

			caltavan_story_name_.text = caltavan_data_.xss_name;
			caltavan_story_quest_name_.text = caltavan_data_.quest_info.quest_name;

			character_icon_.setItem((int)ItemIcon.IconTypes.Character, caltavan_data_.character_id);

			// Both flags must equal 1. For example, area 1 and quest 0 gives a locked row, and
			// area 1 and quest 1 gives an open one.
			is_open_ = (caltavan_data_.is_area_open == 1 && caltavan_data_.is_quest_open == 1);

			// The collider is enabled whether or not the row is open, so only the colour marks a
			// lock and _push handles the locked case.
			_setButtonCollider(true);
			_setButtonColor(is_open_);

			Vector3 local_position = transform.localPosition;
			// Shifts the row from its current z by -0.1, so each further setItem call adds another
			// -0.1.
			local_position.z += -0.1f;
			transform.localPosition = local_position;
		}

		public void setButtonEnable(bool in_enabled)
		{
			_setButtonCollider(in_enabled);
		}

		private void _setButtonCollider(bool in_enabled)
		{
			collider_.enabled = in_enabled;
		}
		private void _setButtonColor(bool in_enabled)
		{
			// The colour follows is_open_: gray for locked, white for open.
			if (is_open_ == false)
			{
				go_button_.color = Color.gray;
			}
			else
			{
				go_button_.color = Color.white;
			}
		}

		public string _getMessage()
		{
			// Builds a two-line unlock message naming the area and the place to reach.
			string message = "「" + caltavan_data_.quest_info.area_name + "」の\n";
			message += "「" + caltavan_data_.quest_info.place_name + "」に到達で開放！\n";

			return message;
		}

		/// <summary>
		/// A locked entry stores the unlock message on HomeMain and sends "NotOpen" to the
		/// CaltavanStory sub-FSM. The popup state reads target_open_condition_text from HomeMain.
		/// </summary>
		void _push()
		{
			if (is_open_ == false)
			{
				Singleton<ellania.Portal.HomeMain>.instance.playSe("select");
				Singleton<ellania.Portal.HomeMain>.instance.target_open_condition_text = _getMessage();
				Singleton<ellania.Portal.HomeMain>.instance.fsm.Fsm.GetSubFsm("CaltavanStory").Event("NotOpen");
				return;
			}

			MapCharacterQuestData map_quest_data = new MapCharacterQuestData();
			// The area id goes both into the scene parameter and into game_data.select_area_id_
			// before the scene change.
			map_quest_data.area_id_ = caltavan_data_.area_id;
			map_quest_data.place_id_ = caltavan_data_.place_id;
			map_quest_data.quest_id_ = caltavan_data_.quest_id;
			GameSystem.instance.game_data.select_area_id_ = caltavan_data_.area_id;
			Singleton<ellania.Portal.HomeMain>.instance.setNextSceneParameter(map_quest_data);

			Singleton<ellania.Portal.HomeMain>.instance.goToMap();
		}
	}

	public class CaltavanStoryList : BaseList<CaltavanStoryData>
	{
		const string caltavan_story_fsm_name_ = "CaltavanStory";

		public void setButtonEnable(bool in_enabled)
		{
			// item_object_list pairs each data entry with its row transform, and each row's
			// CaltavanStoryItem is fetched from that transform.
			List<KeyValuePair<CaltavanStoryData, Transform>> list = item_object_list;
			for (int i = 0; i < list.Count; ++i)
			{
				CaltavanStoryItem item = list[i].Value.GetComponent<CaltavanStoryItem>();
				item.setButtonEnable(in_enabled);
			}
		}

		/// <summary>
		/// Plays the cancel sound and sends "FINISHED" to the CaltavanStory sub-FSM of the HomeMain
		/// FSM.
		/// </summary>
		private void _back()
		{
			Singleton<ellania.Portal.HomeMain>.instance.playSe("cancel");

			PlayMakerFSM fsm = Singleton<ellania.Portal.HomeMain>.instance.fsm;
			fsm.Fsm.GetSubFsm(caltavan_story_fsm_name_).Event("FINISHED");
		}
	}

}

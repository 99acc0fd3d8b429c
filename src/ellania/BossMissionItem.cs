/*
 * One row of the boss mission list, showing whether the mission is cleared, its title and its
 * prize icon. It slides between PointMoveAnimation points when the list opens or closes.
 * BossMissionList drives open, close and resetPoint on each row and toggles ui_item_enabled while
 * rows move.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania{
namespace Boss {
	public class BossMissionItem : BaseItem<Mission> {
		[SerializeField]
		tk2dSprite clear_;
		[SerializeField]
		tk2dSprite crown_;
		[SerializeField]
		TextMesh text_mission_;
		[SerializeField]
		ItemIcon item_icon_;
		[SerializeField]
		PointMoveAnimation point_move_;
		Mission select_data_;

		public bool is_move_end
		{
			get
			{
				return point_move_.isEnd();
			}
		}

		public bool ui_item_enabled
		{
			get
			{
				return ui_item_.enabled;
			}
			set
			{
				ui_item_.enabled = value;
			}
		}

		public override int getHeight()
		{
			// A fixed height of 140 is reported to the base list for every mission row.
			return 140;
		}


		public override void setItem( Mission in_select_data ){
			select_data_ = in_select_data;

			// Any non-zero is_clear counts as cleared. An uncleared row shows the hole crown at
			// 0.51 alpha.
			bool is_clear = (select_data_.is_clear == 0) ? false : true;
			clear_.gameObject.SetActive( is_clear );
			if (is_clear)
			{
				crown_.spriteId = crown_.GetSpriteIdByName("quest_crown/map_quest_crown_gold");
				crown_.color = Color.white;
			}
			else
			{
				crown_.spriteId = crown_.GetSpriteIdByName("quest_crown/map_quest_crown_hole");
				crown_.color = new Color(1f,1f,1f,0.51f);
			}
			
			text_mission_.text = select_data_.mission_title;
			item_icon_.setItem(in_select_data.prize);

			if (in_select_data.prize.type == GameDef.PRIZE_TYPE_CHARACTER)
			{
				// Character prizes are scaled to 0.6, and other prize types leave the icon's scale
				// untouched.
				item_icon_.gameObject.transform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
			}
		}

		public void open(){
			point_move_.current_idx = 0;
			point_move_.resetCurrentdPoint();
			point_move_.setPoint(1);
		}

		public void close(){
			point_move_.current_idx = 1;
			point_move_.resetCurrentdPoint();
			point_move_.setPoint(2);
		}

		public void resetPoint(int index){
			point_move_.current_idx = index;
			point_move_.resetCurrentdPoint();
		}

		void _adoidanceAOTCompileError(){
			KeyValuePair<Mission,Transform> pair;
			pair = new KeyValuePair<Mission,Transform>();
		}

	}
}
}

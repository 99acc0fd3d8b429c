/*
 * One row of the boss ranking list, showing a rank-based background, the card icon, the name, the
 * score and the rank number. It slides between PointMoveAnimation points under BossRankingList's
 * control.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania{
namespace Boss {
	public class BossRankingItem : BaseItem<BossBattleRankingData> {
		[SerializeField]
		tk2dSprite base_;
		[SerializeField]
		tk2dSprite icon_;
		[SerializeField]
		TextMesh text_name_;
		[SerializeField]
		TextMesh text_damage_;
		[SerializeField]
		NumberSpriteManager number_rank_;
		[SerializeField]
		PointMoveAnimation point_move_;
		BossBattleRankingData select_data_;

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
			// A fixed height of 70, half that of a mission row.
			return 70;
		}


		public override void setItem( BossBattleRankingData in_select_data ){
			select_data_ = in_select_data;

                        int base_index = (select_data_.ranking - 1);
                        // The card's base_id picks the eight-digit icon sprite, so 123 becomes
                        // icon00000123.
                        int user_id = select_data_.user_data.card.base_id;
                        // Ranking is 1-based and the background index is clamped to 0..3. Ranking
                        // 2 gives boss_list_ranking01, ranking 7 gives 03, and ranking 0 or below
                        // gives 00.
                        base_index = ((base_index < 4)?
                        	((base_index >= 0)?
                        		base_index :0):3);

			base_.spriteId = base_.GetSpriteIdByName("boss_list_ranking" + base_index.ToString("D2"));		
			icon_.spriteId = icon_.GetSpriteIdByName("icon" + user_id.ToString("D8"));		
			text_name_.text = select_data_.user_data.name.ToString();	
			text_damage_.text = select_data_.score.ToString();
			number_rank_.SetNumberSprite( select_data_.ranking );	
		}

		/// <summary>
		/// Overwrites only the score text, and the other fields keep what setItem set.
		/// </summary>
		public void setDaamge( int in_damage ){
			text_damage_.text = in_damage.ToString();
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
			KeyValuePair<BossBattleRankingData,Transform> pair;
			pair = new KeyValuePair<BossBattleRankingData,Transform>();
		}

	}
}
}

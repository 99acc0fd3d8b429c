/*
 * A title item that slides in and out between PointMoveAnimation points. Its setItem puts one
 * fixed sprite name on all three sprites and blanks every text, without reading the passed data.
 */
using UnityEngine;

namespace ellania{
namespace Boss {
	public class BossInfoTitleItem : MonoBehaviour {
		[SerializeField]
		tk2dSprite icon_;
		[SerializeField]
		tk2dSprite rank_;
		[SerializeField]
		tk2dSprite rank_label_;

		[SerializeField]
		TextMesh text_title_;
		[SerializeField]
		TextMesh text_message_;

		[SerializeField]
		TextMesh text_ap_;
		[SerializeField]
		TextMesh text_lv_;

		[SerializeField]
		TextMesh text_time_;

        [SerializeField]
        PointMoveAnimation point_move_;
        public bool is_move_end
        {
            get
            {
                return point_move_.isEnd();
            }
        }

        /// <summary>
        /// open starts at point 0 and moves to 1, and close starts at 1 and moves to 2.
        /// </summary>
        public void open()
        {
            point_move_.current_idx = 0;
            point_move_.resetCurrentdPoint();
            point_move_.setPoint(1);
        }

        public void close()
        {
            point_move_.current_idx = 1;
            point_move_.resetCurrentdPoint();
            point_move_.setPoint(2);
        }

        /// <summary>
        /// Sets the current index and resets to it without calling setPoint, so no new target is
        /// given.
        /// </summary>
        public void resetPoint(int index)
        {
            point_move_.current_idx = index;
            point_move_.resetCurrentdPoint();
        }
        public void setItem(BossBattleData in_data)
		{
			icon_.spriteId = icon_.GetSpriteIdByName("boss_list_ranking");
			rank_.spriteId = rank_.GetSpriteIdByName("boss_list_ranking");
			rank_label_.spriteId = rank_label_.GetSpriteIdByName("boss_list_ranking");

			text_title_.text = string.Empty;
			text_message_.text = string.Empty;
			text_ap_.text = string.Empty;
			text_lv_.text = string.Empty;
			text_time_.text = string.Empty;
		}

		void Start(){
		}

		void Update(){
		}
		
	}
}
}

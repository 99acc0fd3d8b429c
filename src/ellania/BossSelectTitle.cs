/*
 * A boss selection title that shows the boss icon, name and message from the given battle data,
 * plus the count from time_recover[2]. It slides in or out between PointMoveAnimation points.
 */
using UnityEngine;

namespace ellania{
namespace Boss {
	public class BossSelectTitle : MonoBehaviour {
		[SerializeField]
		tk2dSprite icon_;
		[SerializeField]
		TextMesh text_title_;
		[SerializeField]
		TextMesh text_message_;
		[SerializeField]
		TextMesh text_count_;
		[SerializeField]
		PointMoveAnimation point_move_;

		public bool is_move_end
		{
			get
			{
				return point_move_.isEnd();
			}
		}
			
		public void setItem( BossBattleData in_data )
		{
			setBossIcon(in_data.boss_character_id);
			text_title_.text = in_data.boss_name;
			text_message_.text = in_data.message;

			UserData userData = GameSystem.instance.game_data.user_data;
			TimeRecoverData data = userData.time_recover[2];

			text_count_.text = data.val.ToString();

		}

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
			// Unlike the other title panels, close moves from point 1 back to point 0 instead of
			// on to 2.
			point_move_.setPoint(0);
		}


		void setBossIcon( int in_boss_id)
		{
			// The boss id is zero-padded to eight digits to form the sprite name.
			icon_.spriteId = icon_.GetSpriteIdByName("icon" + in_boss_id.ToString("D8"));
		}

	}
}
}

/*
 * A boss title panel that adds a remaining-count or recovery-time line to the base title data,
 * read from time_recover[2] in user data. It slides in or out between PointMoveAnimation points.
 * With a count above zero it shows the count; at zero or below it shows the time until recovery in
 * whole hours.
 */
using UnityEngine;

namespace ellania{
namespace Boss {
    public class BossInfoTitle : BossInfoTitleBase
    {
        [SerializeField]
        TextMesh text_time_;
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

        public override void setData()
        {
            base.setData();

            UserData userData = GameSystem.instance.game_data.user_data;
            TimeRecoverData data = userData.time_recover[2];

            string str = string.Empty;
            // For example, val 3 shows the count text with 3, while val 0 with time_recover_sec
            // 7500 gives 125 minutes and shows the hours text with 2.
            if (data.val > 0)
            {
                str = _getCount(data.val);

            }
            else
            {
                str = _getRecoverTime(data.time_recover_sec);
            }

            text_time_.text = str;
            text_count_.text = data.val.ToString();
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

        public void resetPoint(int index)
        {
            point_move_.current_idx = index;
            point_move_.resetCurrentdPoint();
        }

        //--------------------------------------------------
        // @breaf 回数取得
        //--------------------------------------------------
        string _getCount(int in_count)
        {
            string count_str = "あと" + in_count + " 回";

            return count_str;
        }

        //--------------------------------------------------
        // @breaf 回復時間取得
        //--------------------------------------------------
        string _getRecoverTime(int in_time)
        {
            int time_s = in_time;
            // Integer division already truncates before the float cast, so Floor leaves the value
            // unchanged for non-negative input.
            int time_m = (int)Mathf.Floor((float)(time_s / 60));
            int time_h = (int)Mathf.Floor((float)(time_m / 60));

            time_s %= 60;
            time_m %= 60;
            // Only the hour count reaches the text, truncated, so 3599 seconds gives 0 and 3661
            // gives 1.
            time_h %= 60;

            string time_str = "あと" + time_h + " 時間";

            return time_str;
        }

    }
}
}

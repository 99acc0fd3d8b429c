/*
 * Copies level, exp, next-level exp and a limit flag from card data for ExpGauge. compare_type
 * chooses whether the normal fields or the friendship fields are read.
 */
using UnityEngine;

namespace ellania.Training
{
    public class ExpGaugeData
    {
        public enum compare_type
        {
            Normal,
            Friendship
        }

        public int level;
        public int exp;
        public int next_exp;
        public bool friend_lv_limit;

        public ExpGaugeData(CardData in_data, compare_type in_type)
        {
            if (in_type == compare_type.Normal)
            {
                level = in_data.level;
                exp = in_data.exp;
                next_exp = in_data.next_exp;
                friend_lv_limit = false;
            }
            else
            {
                level = in_data.friendship_level;
                exp = in_data.friendship_exp;
                next_exp = in_data.friendship_next_exp;
                friend_lv_limit = CardUtility.isFriendLvLimit(in_data);
                // With no next level, exp is set to 100 so ExpGauge's exp / next_exp comes out as
                // +infinity rather than NaN. ExpGauge treats an infinite target as a full bar and
                // ends.
                if (next_exp == 0)
                {
                    exp = 100;
                }
            }
        }
    }
}

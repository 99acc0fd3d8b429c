/*
 * Holds a scroll position and sub-state, both copied from a GashaResultData when the object is
 * constructed.
 */
using UnityEngine;

namespace ellania.Gasha
{
    public class GashaData
    {
        public float scroll_position_;
        public SubStateController.SubState sub_state_;

        public GashaData( GashaResultData in_result_data )
        {
            scroll_position_ = in_result_data.scroll_position_;
            sub_state_ = in_result_data.sub_state_;
        }
    }
}

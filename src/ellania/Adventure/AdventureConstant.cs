/*
 * Gathers fixed float values for the adventure scenes as compile-time constants; the component
 * itself has no behaviour.
 */
using UnityEngine;

namespace ellania.Adventure
{
    //定数
    public class AdventureConstant : MonoBehaviour
    {
        public const float ADV_In_Out_Speed = 0.25f;
        public const float ADV_Left_Right_Move_Speed_ = 0.17f;
        public const float ADV_SubValue = 120f;
        public const float ADV_Bobble_Speed = 0.8f;
        public const float ADV_JudgValue = 1.0f;
        public const float ADV_Back_Change_Speed = 0.3f;
    }
}

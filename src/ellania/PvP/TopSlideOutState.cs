/*
 * Plays the top panel's three animations in reverse, sends the event name stored in
 * PvPMain.next_state_name once all three have ended, and hides the panel on exit. It does not call
 * the base OnEnter, so the rank and party list are not rebuilt.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.PvP
{
    /// <summary>
    /// アクションのカテゴリ名 アクションのメニュー上の名前
    /// </summary>
    [ActionCategory("PvP")]
    public class TopSlideOutState : TopSlideInState
    {
        // 状態に入ったとき
        public override void OnEnter()
        {
            party_.reverse();
            command_.reverse();
            button_.reverse();
        }
        
        // 状態が離れたとき
        public override void OnExit()
        {
            active_object_.SetActive( false );
        }

        public override void OnUpdate()
        {
            if (IsEnd())
            {
                Fsm.Event( Singleton<PvPMain>.instance.next_state_name );
            }
        }
    }
}

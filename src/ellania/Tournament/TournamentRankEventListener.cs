/*
 * Holds one event per ranking-screen action. Each private method raises its matching event only
 * when at least one handler is attached, so a call with no subscribers does nothing.
 * TournamentRankingView subscribes to every event except back while its state is active, and
 * removes its handlers on exit.
 */
using UnityEngine;

namespace ellania.Tournament
{
    public class TournamentRankEventListener : MonoBehaviour
    {
        public event System.Action back;

        public event System.Action to_back;

        // ランキング上部へ
        public event System.Action to_rank_top;

        // 自分のランキング位置へ
        public event System.Action to_rank_mine;

        // ランキング上位へ
        public event System.Action to_rank_up;

        // ランキング下位へ
        public event System.Action to_rank_down;

        // あるかどうか
        private bool IsAction( object in_act )
        {
            // An event with no handlers is null, so this check keeps the methods below from
            // invoking a null delegate.
            if ( in_act == null )
            {
                return false;
            }
            return true;
        }

        void Back()
        {
            if ( IsAction( back ) )
            {
                back();
            }
        }

        void ToBack()
        {
            if ( IsAction( to_back ) )
            {
                to_back();
            }
        }

        void ToRankTop()
        {
            if ( IsAction( to_rank_top ) )
            {
                to_rank_top();
            }
        }

        void ToRankMine()
        {
            if ( IsAction( to_rank_mine ) )
            {
                to_rank_mine();
            }
        }

        void ToRankUp()
        {
            if ( IsAction( to_rank_up ) )
            {
                to_rank_up();
            }
        }

        void ToRankDown()
        {
            if ( IsAction( to_rank_down ) )
            {
                to_rank_down();
            }
        }
    }
}

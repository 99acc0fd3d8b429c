/*
 * Waits for the player on the follow result panel and branches on the choice. OnEnter hooks the
 * result's Android back key, resets the panel, starts its touch wait and runs the tutorial timing
 * check; OnExit unhooks the key. When the touch wait ends, is_follow selects the Follow or
 * FINISHED event, while the back key raises FINISHED and plays a cancel sound.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultFollow")]
    public class BattleResultFollowWait : FsmStateAction
    {
        // =======================================================================
        // 変数の宣言
        // =======================================================================
        private BattleResultBase result_follow_;
        private AndroidBackKey android_back_key_;
        
        // =======================================================================
        // Public関数
        // =======================================================================
        public override void OnEnter()
        {
            result_follow_ = BattleScene.instance.battle_result.result_follow;
            android_back_key_ = BattleScene.instance.battle_result.android_back_key;
            android_back_key_.back += _pushBack;
            result_follow_.Reset();
            result_follow_.PlayTouchWait(EndPlayTouchWait);

            // チュートリアル状態変化確認
            Tutorial.TutorialController.checkTiming(Tutorial.TutorialTiming.BattleResultFollowStart);
        }


        // =======================================================================
        // Private関数
        // =======================================================================
        private void EndPlayTouchWait()
        {
            BattleFollowResult l_result_follow = BattleScene.instance.battle_result.result_follow;
            if( l_result_follow.is_follow == true )
            {
                Fsm.Event( "Follow" );
            }
            else
            {
                Fsm.Event( "FINISHED" );
            }
        }
        
        public override void OnExit()
        {
            // This pairs with the += in OnEnter, so each entry adds one handler and each exit
            // removes it, and _pushBack no longer runs once the state is left.
            android_back_key_.back -= _pushBack;
        }
        
        private void _pushBack()
        {
            Fsm.Event( "FINISHED" );
            BattleScene.instance.PlaySe("cancel");
        }
    }
}

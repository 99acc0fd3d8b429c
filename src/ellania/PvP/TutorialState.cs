/*
 * Runs the PvP tutorial when the tutorial controller says its popup is due. It creates the
 * tutorial object, starts a TutorialPvp sequence, hides the launcher panel and finishes when that
 * sequence reports its end trigger. When no tutorial is due, it sends EndTutorial at once. On exit
 * it finalises the sequence and tears the tutorial object down, but only if it was started.
 */
using ellania.Tutorial;
using HutongGames.PlayMaker;

namespace ellania.PvP
{
    /// <summary>
    /// アクションのカテゴリ名 アクションのメニュー上の名前
    /// </summary>
    [ActionCategory("PvP")]
    public class TutorialState : FsmStateAction
    {
        // メンバ変数の宣言

        private TutorialPvp tutorial_pvp_;

        /// <summary>
        /// Remembers the entry decision so that OnExit cleans up only a tutorial this state
        /// created.
        /// </summary>
        private bool tutorial_;

        // 状態に入ったとき
        public override void OnEnter()
        {
            tutorial_
                = TutorialController.isTutorialPopup( TutorialScene.Pvp );
            if( tutorial_ == true )
            {
                TutorialController.createTutorialObject
                (
                    TutorialSequence.End,
                    null
                );
                tutorial_pvp_ = new TutorialPvp( 0 );
                tutorial_pvp_.init();

                GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
            }
            else
            {
                Fsm.Event( "EndTutorial" );
            }
        }

        // 状態が離れたとき
        public override void OnExit()
        {
            if( tutorial_ == true )
            {
                tutorial_pvp_.final();
                tutorial_pvp_ = null;

                TutorialController.finish();
                TutorialController.destroyTutorialObject();
            }
        }

        // 状態の更新時処理
        public override void OnUpdate()
        {
            if( IsEnd() == true )
            {
                Finish();
            }
        }

        private bool IsEnd()
        {
            return tutorial_pvp_.end_trigger();
        }
    }
}

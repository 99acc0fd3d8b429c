/*
 * Wraps the shared connection error state for the PvP scene. It hides the launcher panel while the
 * error is shown, and on leaving it re-enables the panel and slides the back button in again.
 */
using ellania.State;
using HutongGames.PlayMaker;

namespace ellania.PvP
{
    /// <summary>
    /// アクションのカテゴリ名 アクションのメニュー上の名前
    /// </summary>
    [ActionCategory("PvP")]
    public class PvpSceneConnectionErrorState : ConnectionErrorState
    {
        // メンバ変数の宣言

        private PvPMain pvp_main_;

        // 状態に入ったとき
        public override void OnEnter()
        {
            base.OnEnter();
            GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
        }

        // 状態が離れたとき
        public override void OnExit()
        {
            base.OnExit();

            // The singleton is fetched here because OnEnter never sets this field.
            pvp_main_ = Singleton<PvPMain>.instance;

            GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );
            pvp_main_.back_button_trans_anime_.play();
        }
    }
}

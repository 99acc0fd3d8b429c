/*
 * On entering, stores the current scene as the next scene with no parameter, then switches to the
 * scene named in PvPMain.next_scene_name and passes along the scene manager's current parameter.
 */
using ellania.Portal;
using HutongGames.PlayMaker;

namespace ellania.PvP
{
    /// <summary>
    /// アクションのカテゴリ名 アクションのメニュー上の名前
    /// </summary>
    [ActionCategory("PvP")]
    public class EndState : FsmStateAction
    {
        // メンバ変数の宣言

        private PvPMain pvp_main_;

        // 状態に入ったとき
        public override void OnEnter()
        {
            pvp_main_ = Singleton<PvPMain>.instance;
            SceneManager scene_manager = GameSystem.scene_manager;
            scene_manager.setNextScene( scene_manager.current_scene.name_, null );
            scene_manager.setScene( pvp_main_.next_scene_name, scene_manager.getParameter() );
        }
    }
}

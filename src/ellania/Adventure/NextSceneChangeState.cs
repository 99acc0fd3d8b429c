/*
 * On entry, passes the scene manager's next scene name and parameter to
 * TutorialController.setScene; this action never calls Finish.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Tutorial;


namespace ellania.Adventure
{
    [ActionCategory("Adventure")]
    public class NextSceneChangeState : FsmStateAction
    {
        /**
        * @brief OnEnter.
        */
        public override void OnEnter()
        {
            TutorialController.setScene(GameSystem.scene_manager.next_scene.name_,GameSystem.scene_manager.next_scene.parameter_);
        }
    }
}

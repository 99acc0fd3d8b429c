/*
 * Idle state while the character list is open. It registers the Android back key on entry and
 * unregisters it on exit, and both steps are skipped during the tutorial.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentSettingCharacterListWaitState : FsmStateAction
    {
        public override void OnEnter()
        {
            if(!Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id))
            {
                Singleton<SettingMain>.instance.registAndroidBackKeyEvent();
            }
        }

        public override void OnExit()
        {
            // The null check keeps exit from touching a SettingMain that is already gone.
            if(Singleton<SettingMain>.instance != null && !Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id))
            {
                Singleton<SettingMain>.instance.unregistAndroidBackKeyEvent();
            }
        }
    }
}

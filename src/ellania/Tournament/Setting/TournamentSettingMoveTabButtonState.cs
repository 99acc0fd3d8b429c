/*
 * Marks the current tab, turns off every tab collider, and finishes once the characters window
 * group's animation has ended.
 */
using ellania;
using HutongGames.PlayMaker;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentSettingMoveTabButtonState : FsmStateAction
    {
        public override void OnEnter()
        {
            TabButtonGroup tab_button_group = Singleton<SettingMain>.instance.tab_button_group;

            tab_button_group.setCurrentTab((int)Singleton<SettingMain>.instance.tab_index);
            // The current tab stays off either way, and the other tabs are disabled too.
            tab_button_group.setColliderEnable(false);
        }

        public override void OnUpdate()
        {
            // 最後のウインドウが終わったら.
			if (Singleton<SettingMain>.instance.characters_window_group.isAnimEnd())
			{
				Finish();
			}
        }
    }
}

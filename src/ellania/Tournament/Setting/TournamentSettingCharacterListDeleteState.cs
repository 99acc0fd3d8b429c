/*
 * Closes the character list. OnEnter starts the list's reverse animation, and OnUpdate waits for
 * it to end. Then it hides the list and its background, deletes the list entries, and shows the
 * main UI and background again.
 */
using ellania;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentSettingCharacterListDeleteState : FsmStateAction
    {
        // 代入.
        private SettingMain	setting_main_instance_ = null;
        
        public override void OnEnter()
        {
			setting_main_instance_ = Singleton<SettingMain>.instance;

            // リストを逆アニメーションさせる.
            setting_main_instance_.setting_list_holder.reverseAnim();
        }

        public override void OnUpdate()
        {
            if (setting_main_instance_.setting_list_holder.isAnimEnd() == true)
            {
                setting_main_instance_.setting_list_holder.gameObject.SetActive(false);
                setting_main_instance_.setting_list_holder.common_bg.SetActive(false);

                // The entries are deleted only after the list has been hidden.
                setting_main_instance_.setting_list_holder.character_list.deleteCharacterList();

                setting_main_instance_.main_ui.SetActive(true);
                setting_main_instance_.back_ground.SetActive(true);

                Finish();
            }
        }
    }
}

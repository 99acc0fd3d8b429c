using HutongGames.PlayMaker;
using UnityEngine;
using ellania;
using ellania.Battle;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentSettingChangeTabState : FsmStateAction
    {
        /// <summary>
        /// Rebuilds the windows and the field from party_data for the newly chosen tab, then moves
        /// the fade quad and starts the fade.
        /// </summary>
        public override void OnEnter()
        {
            CharactersWindowGroup characters_window_group = Singleton<SettingMain>.instance.characters_window_group;

            characters_window_group.setCharactersWindow(Singleton<SettingMain>.instance.party_data, false);
            Singleton<SettingMain>.instance.party_firld.resetField(Singleton<SettingMain>.instance.party_data);

            //　フェードの位置の変更.
            SettingDef.TabID l_tab_id = Singleton<SettingMain>.instance.tab_index;
            // The Caltavan and AI tabs push the fade quad to z -8 and every other tab uses -2, so
            // the fade sits at a different depth for those two tabs.
            Singleton<SettingMain>.instance.fade_quad.transform.localPosition = new Vector3(0f, 0f, (l_tab_id == SettingDef.TabID.Caltavan || l_tab_id == SettingDef.TabID.AI) ? -8f : -2f);

            Singleton<SettingMain>.instance.startFade(Singleton<SettingMain>.instance.tab_index == SettingDef.TabID.Setting);
            
            //　説明アプリコメント発生.
            string l_description_key = string.Empty;
            // Only the Order, Caltavan and AI tabs have a help hint; any other tab leaves the key
            // empty and finishes straight away.
            if (l_tab_id == SettingDef.TabID.Order)			l_description_key = "Order";
            else if(l_tab_id == SettingDef.TabID.Caltavan)	l_description_key = "Caltavan";
            else if(l_tab_id == SettingDef.TabID.AI)			l_description_key = "AI";

            // The hint is shown only once, when checkAlready reports it has not been seen yet.
            bool l_is_apuri = l_description_key.Length > 0 && !Singleton<SettingMain>.instance.apuri_controller.checkAlready(l_description_key);
            if(l_is_apuri)
            {
                Singleton<SettingMain>.instance.apuri_controller.current_message_id = l_description_key;

                Fsm.Event("Apuri");
            }
            else
            {
                Finish();
            }
        }
    }
}

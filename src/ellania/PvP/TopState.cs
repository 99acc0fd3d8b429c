/*
 * Idle state of the PvP top menu, turning button and back-key presses into state machine events.
 * On entry it subscribes a handler to each shared event listener slot and removes the same set on
 * exit, so the handlers fire only while this state is active. Handlers that stay in the PvP scene
 * store a target in PvPMain.next_state_name and send it. Handlers that leave the scene set
 * PvPMain.next_scene_name, which EndState reads as the scene to switch to, and send Back. The six
 * character buttons open a character view for the matching party slot.
 */
using HutongGames.PlayMaker;

namespace ellania.PvP
{
    /// <summary>
    /// アクションのカテゴリ名 アクションのメニュー上の名前
    /// </summary>
    [ActionCategory("PvP")]
    public class TopState : FsmStateAction
    {
        // メンバ変数の宣言

        private PvPMain pvp_main_;
        // 状態に入ったとき
        public override void OnEnter()
        {
            pvp_main_ = Singleton<PvPMain>.instance;

            // イベント登録
            pvp_main_.android_back_key.back += Back;

            pvp_main_.event_listener.back += Back;
            pvp_main_.event_listener.to_battle += Search;
            pvp_main_.event_listener.to_gasha += ToGasha;
            pvp_main_.event_listener.to_party += ToParty;
            pvp_main_.event_listener.to_chara_info00 += ToCharacterInfo00;
            pvp_main_.event_listener.to_chara_info01 += ToCharacterInfo01;
            pvp_main_.event_listener.to_chara_info02 += ToCharacterInfo02;
            pvp_main_.event_listener.to_chara_info03 += ToCharacterInfo03;
            pvp_main_.event_listener.to_chara_info04 += ToCharacterInfo04;
            pvp_main_.event_listener.to_chara_info05 += ToCharacterInfo05;
            pvp_main_.event_listener.medal += Medal;
            pvp_main_.event_listener.mission += Mission;
            pvp_main_.event_listener.rule += Rule;
            
            if (!pvp_main_.back_button_trans_anime_.isEnd())
            {
                pvp_main_.back_button_trans_anime_.play();
            }
        }

        // 状態が離れたとき
        public override void OnExit()
        {
            // イベント解除
            pvp_main_.android_back_key.back -= Back;

            pvp_main_.event_listener.back -= Back;
            pvp_main_.event_listener.to_battle -= Search;
            pvp_main_.event_listener.to_gasha -= ToGasha;
            pvp_main_.event_listener.to_party -= ToParty;
            pvp_main_.event_listener.to_chara_info00 -= ToCharacterInfo00;
            pvp_main_.event_listener.to_chara_info01 -= ToCharacterInfo01;
            pvp_main_.event_listener.to_chara_info02 -= ToCharacterInfo02;
            pvp_main_.event_listener.to_chara_info03 -= ToCharacterInfo03;
            pvp_main_.event_listener.to_chara_info04 -= ToCharacterInfo04;
            pvp_main_.event_listener.to_chara_info05 -= ToCharacterInfo05;
            pvp_main_.event_listener.medal -= Medal;
            pvp_main_.event_listener.mission -= Mission;
            pvp_main_.event_listener.rule -= Rule;
        }
        
        private void Back()
        {
            pvp_main_.PlaySeCancel();

            // Unlike ToGasha and ToParty, this Back does not change next_scene_name.
            Fsm.Event("Back");
        }

        /// <summary>
        /// Hides the launcher panel and slides the back button out before the search flow; the
        /// stored name is what TopSlideOutState sends once its slide-out ends.
        /// </summary>
        private void Search()
        {
            GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
            pvp_main_.PlaySeSelect();
            pvp_main_.back_button_trans_anime_.reverse();
            
            
            pvp_main_.next_state_name = "Search";
            Fsm.Event(pvp_main_.next_state_name);
        }

        private void ToGasha()
        {
            pvp_main_.PlaySeSelect();
            
            // EndState reads next_scene_name as the scene to switch to.
            pvp_main_.next_scene_name = "Gasha";

            Fsm.Event("Back");
        }

        private void ToParty()
        {
            pvp_main_.PlaySeSelect();
            
            pvp_main_.next_scene_name = "Setting";

            Fsm.Event("Back");
        }

        private void Medal()
        {
            GameSystem.portal_manager._launcher_ctrl.EnablePanel( false );
            pvp_main_.PlaySeSelect();
            pvp_main_.back_button_trans_anime_.reverse();
            
            
            pvp_main_.next_state_name = "Medal";
            Fsm.Event(pvp_main_.next_state_name);
        }

        private void Mission()
        {
            pvp_main_.PlaySeSelect();
            
            // MissionState sends next_state_name when its popup closes, so Back is the event used
            // after the mission popup is dismissed.
            pvp_main_.next_state_name = "Back";

            Fsm.Event("Mission");
        }

        private void Rule()
        {
            pvp_main_.PlaySeSelect();
            
            // No next state is stored here; RuleState sends Back itself when it closes.
            Fsm.Event("Rule");
        }

        //キャライメージボタン押下
        private void ToCharacterInfo00()
        {
            CharacterInfo(0);
        }

        //キャライメージボタン押下
        private void ToCharacterInfo01()
        {
            CharacterInfo(1);
        }

        //キャライメージボタン押下
        private void ToCharacterInfo02()
        {
            CharacterInfo(2);
        }

        //キャライメージボタン押下
        private void ToCharacterInfo03()
        {
            CharacterInfo(3);
        }

        //キャライメージボタン押下
        private void ToCharacterInfo04()
        {
            CharacterInfo(4);
        }

        //キャライメージボタン押下
        private void ToCharacterInfo05()
        {
            CharacterInfo(5);
        }

        /// <summary>
        /// party_id is a slot from 0 to 5, and list_order maps it to an index into the menu
        /// response's card data; with list_order starting 2, 0, slot 0 shows card_data[2] as a
        /// friend view. Back is sent through the singleton's fsm after next_scene_name is set.
        /// </summary>
        private void CharacterInfo(int party_id)
        {
            var top_player_chara_list = pvp_main_.menu_data_.card_data[pvp_main_.top_player_chara_list_.list_order[party_id]];
         
            var data = new ellania.CharacterInfo.CharacterInfoData();
            data.temp_card_data = top_player_chara_list;
            data.mode           = ellania.CharacterInfo.CharacterInfoData.Mode.FriendView;

            PvPMain instance = Singleton<PvPMain>.instance;
            instance.PlaySeSelect();
            // EndState passes the scene manager's parameter into setScene, so the data set here
            // goes to the next scene.
            GameSystem.scene_manager.setParamater(data);
            instance.next_scene_name = "CharacterInfomation";
            instance.fsm.SendEvent("Back");
        }
    }
}

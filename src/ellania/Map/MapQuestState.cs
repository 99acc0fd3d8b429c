/*
 * Three PlayMaker actions cover the map's quest list screen. MapQuestInState shows the list for
 * the current place and runs the entry animations, finishing when they end. MapQuestState is the
 * interactive state that enables list input and the back key. MapQuestOutState reverses the
 * animations, then on exit restores the field buttons and clears the list. The in-state also saves
 * the player's place, which Field uses to position the player the next time the map is built.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Map;

namespace ellania.Map
{
    [ActionCategory( "Map" )]
    public class MapQuestInState : FsmStateAction
    {
        private GameSystem game_system_;
        private MapMain map_main_;

        public MapQuestInState(){}

        //--------------------------------------------------
        // callbacks
        //--------------------------------------------------
        public override void OnEnter()
        {
            game_system_ = GameSystem.instance;
            map_main_ = Singleton<MapMain>.instance;

            map_main_.background_alpha_animation.play();
            // Field taps are blocked while the list is shown; MapQuestOutState re-enables them on
            // exit.
            map_main_.field.setButtonEnables( false );

            map_main_.quest_list.gameObject.SetActive( true );
            map_main_.quest_list.setPlaceName( Singleton<MapMain>.instance.field.current_place_point.place_data.name );
            // The list is sorted before its items are created from current_quest_data_list.
            map_main_.quest_list.sortQuestList();
            map_main_.quest_list.createItemList(
                Singleton<MapMain>.instance.quest_list.current_quest_data_list );

            // The player marker does not move to the shared-quest point.
            if( !Singleton<MapMain>.instance.field.isExtraQuestPlacePoint() ){
                map_main_.field.movePlayer( Singleton<MapMain>.instance.field.current_place_point );
            }

            // 演出
            map_main_.map_point_move_animation_manager.back_button_move_animation.setPoint( 1 );
            // These UI animations move to point 1; MapQuestOutState sends them back to point 0.
            map_main_.list_top.setPoint( 1 );
            map_main_.quest_list.name_plate.setPoint( 1 );
            // The back button's previous handler is removed before the Quest-state handler is
            // registered, so only one handler is active.
            map_main_.backButtonOnClickEventReject();
            map_main_.backButtonOnClickEventEntry( MapMain.SceneState.Quest );
            map_main_.map_point_move_animation_manager.scene_title_move_animation.setTitleID( 1 );
            map_main_.map_point_move_animation_manager.scene_title_move_animation.setPoint( 1 );
        }

        public override void OnUpdate()
        {
            // Finish is called only once both the list header and the background fade report done.
            if( this.isEnd() ){
                this.Finish();
            }
        }

        public override void OnExit()
        {
            int l_place_id = map_main_.field.current_place_point.place_data.place_id;
            // The shared-quest id is skipped, so this never saves the shared-quest id as the
            // player's place. _playerSetting can therefore look the saved id up among the real
            // places.
            if( l_place_id != map_main_.field.extra_quest_place_id ){
                game_system_.game_data.player_place_id_ = map_main_.field.current_place_point.place_data.place_id;
            }
        }

        //--------- private -------------//
        private bool isEnd()
        {
            return map_main_.list_top.isEnd() && map_main_.background_alpha_animation.isEnd();
        }
    }

    [ActionCategory( "Map" )]
    public class MapQuestOutState : FsmStateAction
    {

        private MapMain map_main_;

        public MapQuestOutState(){}

        //--------------------------------------------------
        // callbacks
        //--------------------------------------------------
        public override void OnEnter()
        {
            map_main_ = Singleton<MapMain>.instance;

            // Reverses the background fade and returns each animated element to point 0. OnUpdate
            // finishes once the header and the fade are done.
            map_main_.background_alpha_animation.reverse();
            map_main_.list_top.setPoint( 0 );
            map_main_.map_point_move_animation_manager.scene_title_move_animation.setPoint( 0 );
            map_main_.quest_list.name_plate.setPoint( 0 );
            map_main_.map_point_move_animation_manager.back_button_move_animation.setPoint( 0 );
        }

        public override void OnUpdate()
        {
            if( this.isEnd() ){
                this.Finish();
            }
        }

        public override void OnExit()
        {
            // This cleanup runs on exit, after the reverse animations have ended.
            map_main_.backButtonOnClickEventReject();
            map_main_.field.setButtonEnables( true );
            map_main_.map_point_move_animation_manager.scene_title_move_animation.setTitleID( 0 );
            map_main_.quest_list.deleteItemList();
            map_main_.quest_list.gameObject.SetActive( false );
        }

        //--------- private -------------//
        private bool isEnd()
        {
            return map_main_.list_top.isEnd() && map_main_.background_alpha_animation.isEnd();
        }

    }

    [ActionCategory( "Map" )]
    public class MapQuestState : FsmStateAction {
        private MapMain map_main_;
        public MapQuestState(){}

        //--------------------------------------------------
        // callbacks
        //--------------------------------------------------
        public override void OnEnter() {
            this.map_main_ = Singleton<MapMain>.instance;

            // The launcher panel and the back-key hook are touched only outside the tutorial.
            // OnExit applies the same check before unhooking.
            if( ellania.Tutorial.TutorialController.isTutorial(
                    ellania.Tutorial.TutorialController.sequential_id ) == false ){

                GameSystem.portal_manager._launcher_ctrl.EnablePanel( true );

                map_main_.android_back_key.back += _back;
            }
            
            map_main_.quest_list.setColliderEnable( true );

            /* 戻るボタン */
            map_main_.map_point_move_animation_manager.back_button_move_animation.collider2D.enabled = true;
            // Enables the back button's collider and hides its ButtonMask child so the button can
            // be pressed.
            map_main_.map_point_move_animation_manager.back_button_move_animation.transform.FindChild( "ButtonMask" ).gameObject.SetActive( false );
        }

        public override void OnExit() {
            this.map_main_.quest_list.setColliderEnable( false );

            if( ellania.Tutorial.TutorialController.isTutorial( 
                    ellania.Tutorial.TutorialController.sequential_id ) == false ){

                map_main_.android_back_key.back -= _back;
            }
        }

        // 帰るボタンの処理
        void _back() {
            // Plays the cancel sound and fires the Back event for the state machine's transition.
            map_main_.playSe( "cancel" );
            this.Fsm.Event( "Back" );
        }
    }
}

/*
 * Interactive map state. On entry it turns on the launcher, place popups, field buttons,
 * scrolling, back key and raid banner, and on exit it turns them off again. During the tutorial
 * most of these stay off, and the current tutorial step decides which place opens or whether the
 * sequence moves on. The back key plays the cancel sound, stops the BGM and sends Home.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.Map {
  [ActionCategory("Map")]
  public class MapMainState : FsmStateAction {
    // member

    private MapMain map_main_;

    // constructor

    public MapMainState() {
    }
    // FsmStateAction method

    public override void OnEnter() {
      map_main_ = MapMain.instance;

      // During the tutorial, SceneStart timing checks run instead of showing the launcher panel.
      if ( ellania.Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id) ) {
        ellania.Tutorial.TutorialController.checkTiming(ellania.Tutorial.TutorialTiming.SceneStart);
      } else {
        GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
      }

      map_main_.map_point_move_animation_manager.scene_title_move_animation.setTitleID(0);
      map_main_.map_point_move_animation_manager.scene_title_move_animation.setPoint(1);
      map_main_.field.setPlacePopupEnable(true);

      if ( ! ellania.Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id) ) {
        map_main_.map_point_move_animation_manager.extra_quest_animation.setPoint(1);
        map_main_.android_back_key.back += _back;
        map_main_.scroll_area_camera.is_allow_manual_move = true;
      }

      if ( map_main_.raid_event_info != null ) {
        // The raid banner appears only when batch_count is not 0, and that count is shown on the
        // banner.
        if ( map_main_.raid_event_info.batch_count != 0 ) {
          map_main_.raid_icon_controler.load(map_main_.raid_event_info.banner_image_file);
          map_main_.raid_icon_controler.quest_num_text.text = "" + map_main_.raid_event_info.batch_count;
          map_main_.raid_icon_controler.collider2D.enabled = true;
          map_main_.map_point_move_animation_manager.raid_boss_banner_move_animation.setPoint(1);
        }
      }

      // Outside the tutorial, or at the BattlePiece step, the field buttons and the next quest
      // info collider are enabled; other tutorial steps do not enable them here.
      if ( ! ellania.Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id) ||
           ellania.Tutorial.TutorialController.sequential_id == ellania.Tutorial.TutorialSequence.BattlePiece
         ) {
        map_main_.field.setButtonEnables(true);
        map_main_.field.next_quest_info.setColliderEnable(true);
      } else {
        // MapA opens place 1 and MapB opens place 2. BattleC_ResultAdv advances the sequence, and
        // OpeningMovie sets the Map scene through the tutorial controller.
        if ( ellania.Tutorial.TutorialController.sequential_id == ellania.Tutorial.TutorialSequence.MapA ) {
          map_main_.field.setPlaceOpen(1);
        }

        if ( ellania.Tutorial.TutorialController.sequential_id == ellania.Tutorial.TutorialSequence.MapB ) {
          map_main_.field.setPlaceOpen(2);
        }

        if ( ellania.Tutorial.TutorialController.sequential_id == ellania.Tutorial.TutorialSequence.BattleC_ResultAdv ) {
          ellania.Tutorial.TutorialController.addSequence();
        }

        if ( ellania.Tutorial.TutorialController.sequential_id == ellania.Tutorial.TutorialSequence.OpeningMovie ) {
          ellania.Tutorial.TutorialController.setScene("Map", null);
        }
      }
    }

    public override void OnExit() {
      // The back key and manual scrolling are turned off outside the tutorial and at BattlePiece.
      // The buttons and colliders below are turned off in every case.
      if ( ! ellania.Tutorial.TutorialController.isTutorial(ellania.Tutorial.TutorialController.sequential_id) ||
           ellania.Tutorial.TutorialController.sequential_id == ellania.Tutorial.TutorialSequence.BattlePiece
         ) {
        map_main_.android_back_key.back -= _back;
        map_main_.scroll_area_camera.is_allow_manual_move = false;
      }

      map_main_.field.setButtonEnables(false);
      map_main_.field.next_quest_info.setColliderEnable(false);

      // When raid info exists, the banner and the extra quest animation go back to point 0, even
      // if the banner was not shown.
      if ( map_main_.raid_event_info != null ) {
        map_main_.raid_icon_controler.collider2D.enabled = false;
        map_main_.map_point_move_animation_manager.raid_boss_banner_move_animation.setPoint(0);
        map_main_.map_point_move_animation_manager.extra_quest_animation.setPoint(0);
      }
    }
    // other method

    private void _back() {
      map_main_.playSe("cancel");
      map_main_.stopBgm();
      Fsm.Event("Home");
    }
  }
}

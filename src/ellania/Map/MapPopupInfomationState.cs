/*
 * Opens the current place point's popup window while scrolling and field buttons are locked. After
 * a one-second delay, a click closes the window, and the back key can close it at any time. The
 * state finishes once the close animation ends, and OnExit turns the buttons back on.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Map {
  [ActionCategory("Map")]
  public class MapPopupInfomationState : FsmStateAction {
    // member

    private PlacePopupController place_popup_controller_;
    private float                wait_timer_ = 1.0f;
    private bool                 is_end_ = false;

    // constructor

    public MapPopupInfomationState() {
    }
    // FsmStateAction method

    public override void OnEnter() {
      MapMain.instance.scroll_area_camera.is_allow_manual_move = false;
      MapMain.instance.field.setButtonEnables(false);

      place_popup_controller_ = MapMain.instance.field.current_place_point.place_popup_controller;
      place_popup_controller_.openWindow();

      // Reset on every entry, so each visit waits a full second again and starts in the open
      // state.
      wait_timer_ = 1.0f;
      is_end_     = false;

      MapMain.instance.android_back_key.back += _close;
    }
    public override void OnUpdate() {
      wait_timer_ -= Time.deltaTime;
      // For the first second, clicks and the end check are skipped; the back key is not delayed.
      if ( 0.0f < wait_timer_ ) { return; }

      if ( is_end_ ) {
        if ( ! place_popup_controller_.isWindowAnimation() ) {
          Finish();
        }
      } else if ( Input.GetMouseButtonDown(0) ) {
        _close();
      }
    }
    public override void OnExit() {
      MapMain.instance.android_back_key.back -= _close;
      MapMain.instance.scroll_area_camera.is_allow_manual_move = false;
      MapMain.instance.field.setButtonEnables(true);
      place_popup_controller_.closeWindow();
    }
    // other method

    private void _close() {
      MapMain.instance.playSe("cancel");
      place_popup_controller_.closeWindow();
      is_end_ = true;
    }
  }
}

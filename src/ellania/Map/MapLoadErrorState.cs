/*
 * Shows a communication error popup with a single Retry button. The state finishes on the first
 * frame the popup's GameObject is inactive.
 */
using System.Collections.Generic;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.Map {
  [ActionCategory("Map")]
  public class MapLoadErrorState : FsmStateAction {
    // constructor

    public MapLoadErrorState() {
    }
    // FsmStateAction method

    public override void OnEnter() {
      string message = "通信エラーが発生しました";
      string userful = "電波状況を確認の上、再度お試しください。";

      System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> button_list = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
      // The Retry handler only plays the select sound.
      button_list.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.RETRY, _retryCallback));

      GameSystem.instance.popup_window.Open(message, new Color(1.0f, 0.8f, 0.45f), userful, button_list);
    }
    public override void OnUpdate() {
      // The popup is checked every frame, and the state ends as soon as the window is hidden,
      // whatever closed it.
      if (!GameSystem.instance.popup_window.gameObject.activeSelf)
        Finish();
    }
    // other method

    private void _retryCallback(tk2dButton in_source) {
      MapMain.instance.playSe("select");
    }
    private void _back() {
      _retryCallback(null);

      GameSystem.instance.popup_window.Close();
    }
  }
}

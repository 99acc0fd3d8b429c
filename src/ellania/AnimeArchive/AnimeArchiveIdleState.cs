/*
 * Idle state of the anime archive screen. While it is active it listens for the Android back key,
 * and a press plays the cancel sound and sends Back to the main FSM.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.AnimeArchive {
  [ActionCategory("AnimeArchive")]
  public class AnimeArchiveIdleState : FsmStateAction {
    // constructor

    public AnimeArchiveIdleState() {
    }
    public override void OnEnter() {
      if (AnimeArchiveMain.instance != null) {
        AnimeArchiveMain.instance.android_back_key.back += _pushAndroidBackKey;
      }
    }
    public override void OnExit() {
      if (AnimeArchiveMain.instance != null) {
        AnimeArchiveMain.instance.android_back_key.back -= _pushAndroidBackKey;
      }
    }
    void _pushAndroidBackKey() {
      // Unsubscribes first, so a second back press cannot send Back again before OnExit runs.
      AnimeArchiveMain.instance.android_back_key.back -= _pushAndroidBackKey;

      AnimeArchiveMain.instance.playSe("cancel");
      AnimeArchiveMain.instance.main_fsm.SendEvent("Back");
    }
  }
}

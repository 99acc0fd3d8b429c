/*
 * Scene controller for the anime archive. State actions reach it through its singleton instance to
 * use the main PlayMaker FSM, the item list, the back-key source, and the shared selection and
 * playback data. On Awake it initializes the portal manager, subscribes to the launcher and header
 * buttons, and starts BGM 0. Either button leads to a scene change. The handlers are removed once
 * setScene accepts the change, and again in OnDestroy.
 */
using UnityEngine;
using ellania.Portal;

namespace ellania.AnimeArchive {
  public class AnimeArchiveMain : SceneMain<AnimeArchiveMain> {
    PlayMakerFSM main_fsm_;
    string     next_scene_name_ = string.Empty;

    [SerializeField]
    AnimeArchiveItemList item_list_;

    [SerializeField]
    AndroidBackKey       android_back_key_;

    public PlayMakerFSM main_fsm {
      get { return main_fsm_; }
    }

    public string next_scene_name {
      get { return next_scene_name_; }
    }

    public AnimeArchiveItemList item_list {
      get { return item_list_; }
    }

    public AnimeData select_data {
      get;
      set;
    }

    public CommonGetBchPlayerParamResponse bch_data {
      get;
      set;
    }

    public AndroidBackKey android_back_key {
      get { return android_back_key_; }
    }

    void Awake() {
      // The FSM must be on the same GameObject, because state actions send their events through
      // main_fsm.
      main_fsm_ = this.gameObject.GetComponent<PlayMakerFSM>();
      GameSystem.portal_manager.Init();
      GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
      GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;

      playBgm(0);
    }
    void _pushLauncherButton(string in_scene_name) {
      _pushHeaderAndLauncherEvent(in_scene_name);
    }
    void _pushHeaderButton() {
      _pushHeaderAndLauncherEvent(GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name);
    }
    void _pushHeaderAndLauncherEvent(string in_scene_name) {
      // Presses are ignored while a fade is running, so a second transition cannot start during
      // the first.
      if (GameSystem.instance.fade.is_fadeing)
        return;

      playSe("select");
      GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
      // The handlers are removed only when setScene returns true, so a refused change leaves them
      // subscribed.
      if (GameSystem.scene_manager.setScene(in_scene_name, null)) {
        GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
        GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
      }
    }
    void _back() {
      playSe("cancel");
      main_fsm_.SendEvent("Back");
    }
    void OnDestroy() {
      GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
      GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
    }
  }
}

/*
 * FSM action that checks every frame whether the raid popup's window object has become inactive,
 * which happens when its close animation ends. When it has, the action tells RaidBossMain to close
 * the window and fires event_name_.
 */
using UnityEngine;

namespace ellania.RaidBoss
{
  public class RaidPopUpStateBase : HutongGames.PlayMaker.FsmStateAction
  {
    //--------------------------------------------------------------------------------
    /// <summary>イベント名設定.</summary>
    public string event_name
    {
      get { return event_name_; }
      set { event_name_ = value; }
    }

    //--------------------------------------------------------------------------------
    public override void OnUpdate()
    {
      if (!Singleton<RaidBossMain>.instance.popup_window.window_object.activeSelf)
      {
        Singleton<RaidBossMain>.instance.closeWindow();
        Fsm.Event(event_name_);
      }
    }

    private string event_name_ = null;
  }
}

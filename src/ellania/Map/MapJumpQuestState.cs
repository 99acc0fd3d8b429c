/*
 * On entry, sends JumpQuest through MapMain and does not call Finish itself.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Map {
  [ActionCategory("Map")]
  public class MapJumpQuestState : FsmStateAction {
    // constructor

    public MapJumpQuestState() {
    }
    // FsmStateAction method

    public override void OnEnter() {
      MapMain map_main = MapMain.instance;

      map_main.sendEvent("JumpQuest");
    }
  }
}

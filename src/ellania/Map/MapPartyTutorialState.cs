/*
 * Party tutorial step that finishes as soon as it is entered. endTutorial also finishes it when
 * called from outside.
 */
using HutongGames.PlayMaker;
using ellania.Tutorial;

namespace ellania.Map {
  [ActionCategory("Map")]
  public class MapPartyTutorialState : FsmStateAction {
    // constructor

    public MapPartyTutorialState() {
    }
    // FsmStateAction method

    public override void OnEnter() {
      Finish();
    }
    public override void OnUpdate() {
    }
    // other method

    public void endTutorial() {
      Finish();
    }
  }
}

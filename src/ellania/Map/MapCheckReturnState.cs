/*
 * Sends Return when MapInitState marked the entry as a return because of a MapRecoveryData
 * parameter, and then finishes the state.
 */
using HutongGames.PlayMaker;

namespace ellania.Map {
  [ActionCategory("Map")]
  public class MapCheckReturnState : FsmStateAction {
    // constructor

    public MapCheckReturnState() {
    }
    // FsmStateAction method

    public override void OnEnter() {
      if ( MapMain.instance.scene_transition_type == MapMain.SceneTransitionType.Return ) {
        Fsm.Event("Return");
      }

      Finish();
    }
  }
}

/*
 * Starts loading the field's asset bundles on entry. Each frame it checks
 * AssetBundleManager.IsDone, and once loading is done it unloads the bundles and finishes.
 */
using HutongGames.PlayMaker;

namespace ellania.Map {
  [ActionCategory("Map")]
  public class MapLoadWaitState : FsmStateAction {
    // constructor

    public MapLoadWaitState() {
    }
    // FsmStateAction method

    public override void OnEnter() {
      MapMain.instance.field.loadAssetBundle();
    }
    public override void OnUpdate() {
      if (AssetBundleManager.IsDone) {
        MapMain.instance.field.unloadAssetBundle();
        Finish();
      }
    }
  }
}

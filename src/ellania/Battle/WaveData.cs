/*
 * Holds a wave's parties and clones each of them into the instantiated copy; unlike
 * PartyData.Clone there is no null check, so a null party throws.
 */
using UnityEngine;

namespace ellania.Battle {
[ObjectConvert.Constructor("New")]
public class WaveData : ScriptableObject {
  public static WaveData New() { return ScriptableObject.CreateInstance<WaveData>(); }
  public PartyData[] partys_ = new PartyData[0];

  public WaveData Clone() {
    WaveData result = Instantiate(this) as WaveData;
    for (int i = 0; i < partys_.Length; ++i) {
      result.partys_[i] = partys_[i].Clone();
    }
    return result;
  }
}

}
// namespace ellania.Battle

using UnityEngine;

namespace ellania.Battle {
[ObjectConvert.Constructor("New")]
public class BattlePieceData : ScriptableObject {
  public static BattlePieceData New() { return ScriptableObject.CreateInstance<BattlePieceData>(); }
  public int id_;
  public int probability_;
  public int icon_type_ = 1;
  public string name_ = string.Empty;
  public int level_ = 1;
  public string description_ = string.Empty;
  public int[] effect_value_ = new int[0];
  public int usage_;

  public BattlePieceData Clone() {
    return Instantiate(this) as BattlePieceData;
  }
}

}
// namespace ellania.Battle

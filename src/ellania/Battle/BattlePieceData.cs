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

  // Kinds of usage_ (the piece's effect timing). Only a piece of usage_ 0 is used from its
  // window; a passive piece never starts by itself at the player's turn start.
  public static class Usage {
    public const int PASSIVE = 1;
  }

  public BattlePieceData Clone() {
    return Instantiate(this) as BattlePieceData;
  }
}

}
// namespace ellania.Battle

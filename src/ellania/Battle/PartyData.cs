/*
 * Holds one party: its characters, battle pieces, guts and boss flag. Clone instantiates the
 * asset, then replaces each non-null character and battle piece in the copy with that entry's own
 * Clone, so edits to the copy's entries leave the originals alone; null slots stay as Instantiate
 * produced them.
 */
using UnityEngine;

namespace ellania.Battle {
[ObjectConvert.Constructor("New")]
public class PartyData : ScriptableObject {
  public static PartyData New() { return ScriptableObject.CreateInstance<PartyData>(); }
  public CharacterData[] characters_ = new CharacterData[0];
  public int guts_ = 300;
  public BattlePieceData[] battle_piece_data_ = new BattlePieceData[0];
  public bool boss_flag_;

  public int use_skill_guts_;

  public PartyData Clone() {
    PartyData result = Instantiate(this) as PartyData;
    for (int i = 0; i < characters_.Length; ++i) {
      if (characters_[i] != null) {
        result.characters_[i] = characters_[i].Clone();
      }
    }
    for (int i = 0; i < battle_piece_data_.Length; ++i) {
      if (battle_piece_data_[i] != null) {
        result.battle_piece_data_[i] = battle_piece_data_[i].Clone();
      }
    }
    return result;
  }

}

}
// namespace ellania.Battle

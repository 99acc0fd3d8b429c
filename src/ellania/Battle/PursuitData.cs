/*
 * Pairs a name with character data; Clone copies the name and clones character_data_, throwing if
 * it is null.
 */
using UnityEngine;

namespace ellania.Battle {
[System.Serializable]
public class PursuitData {
  public string name_ = string.Empty;
  public CharacterData character_data_;

  public PursuitData Clone() {
    return new PursuitData() {
      name_ = name_,
      character_data_ = character_data_.Clone()
    };
  }

}

}
// namespace ellania.Battle

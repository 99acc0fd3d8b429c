/*
 * Holds the rule switches for one battle, such as the turn limit, mode flags and a seed override,
 * and copies itself with Instantiate.
 */
using UnityEngine;

namespace ellania.Battle {
[ObjectConvert.Constructor("New")]
public class RuleData : ScriptableObject {
  public static RuleData New() { return ScriptableObject.CreateInstance<RuleData>(); }
  public int turn_limit_;
  public bool initial_gauge_max_;
  public bool pvp_;
  public bool raid_;
  public bool strongest_playoff_;
  public bool random_seed_override_;
  public int random_seed_;

  public RuleData Clone() {
    return Instantiate(this) as RuleData;
  }

}

}
// namespace ellania.Battle

/*
 * Collects per-battle player counters and flags as plain public fields.
 */
using System.Collections.Generic;

namespace ellania.Battle {
public class PlayerData {
  public List<int> card_drop_type_ = new List<int>();
  public int coin_;
  public int turn_;
  public int knockdown_count_;
  public int use_battle_piece_count_;
  public int use_caltavan_rush_count_;
  public int max_damage_;
  public int max_turn_total_damage_;
  public int max_caltavan_chain_;
  public int cooperation_count_;
  public int max_hit_;
  public bool battle_piece_finish_;
  public bool cooperation_finish_;
  public bool caltavan_rush_finish_;
  /// <summary>
  /// Starts at -1 cast to CharacterClass rather than the enum's zero default.
  /// </summary>
  public CharacterClass finisher_class_ = (CharacterClass)(-1);

}

}
// namespace ellania.Battle

/*
 * Collects tunable battle constants as a ScriptableObject: timing, damage-number colors, HP, guts,
 * chain and cooperation tables and voice names, all as public fields with defaults.
 */
using UnityEngine;

namespace ellania.Battle {
public class Settings : ScriptableObject {
  /// <summary>
  /// 0.033 s is about one thirtieth of a second.
  /// </summary>
  public float one_frame_time_ = 0.033f;
  public float slow_time_scale_ = 0.5f;
  public float finish_slow_time_ = 3.0f;
  public Vector2 damage_number_position_random_size_ = Vector2.zero;
  /// <summary>
  /// Four colors, white, yellow, red and magenta, as many as DamageNumber.Style has members.
  /// </summary>
  public Color[] damage_number_style_color_ = new Color[] {
    new Color(1.0f, 1.0f, 1.0f), new Color(1.0f, 1.0f, 0.0f), new Color(1.0f, 0.0f, 0.0f), new Color(1.0f, 0.0f, 1.0f)
  };
  public int recover_base_ = 50;
  public float low_hp_border_ = 0.2f;
  public int[] guts_recover_ = new int[] {1, 10};
  public float hit_count_rate_ = 0.025f;
  public float skill_selection_time_limit_ = 2.0f;
  /// <summary>
  /// The chain and cooperation rate tables each have six entries, starting at 1.0.
  /// </summary>
  public float[] caltavan_chain_rate_ = new float[]{1.0f, 1.05f, 1.15f, 1.15f, 1.3f, 1.3f};
  public float[] skill_cooperation_bonus_rate_ = new float[] {1.0f, 1.2f, 1.4f, 1.6f, 1.8f, 2.0f};
  public float[] skill_super_cooperation_bonus_rate_ = new float[] {1.0f, 2.0f, 2.5f, 3.0f, 3.5f, 4.0f};
  /// <summary>
  /// Ten entries rising from 1 to 100.
  /// </summary>
  public int[] super_cooperation_probability_ = new int[] {1, 5, 10, 15, 20, 30, 40, 50, 70, 100};
  public int battle_piece_drop_on_player_character_knockdown_probability_ = 100;
  public int battle_piece_drop_on_enemy_character_knockdown_probability_ = 100;
  public string level_up_voice_ = string.Empty;
  public string battle_start_voice_ = string.Empty;
  public string low_hp_voice_ = string.Empty;
  public string die_voice_ = string.Empty;
  public string win_voice_ = string.Empty;
  public string introduction_voice_ = string.Empty;

}

}
// namespace ellania.Battle

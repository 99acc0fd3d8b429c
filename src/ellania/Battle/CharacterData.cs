/*
 * Holds one character's battle definition as a ScriptableObject: identifiers, class, group and
 * sex, base stats, skill texts, abilities, size, drops and enemy targeting settings.
 * ParseSkillName splits one annotated skill string into the three skill-name fields, the id
 * helpers format ids as fixed-width strings, and Clone copies the asset through Instantiate
 * without cloning abilitys_ itself.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle {
[ObjectConvert.Constructor("New")]
public class CharacterData : ScriptableObject {
  public static CharacterData New() { return ScriptableObject.CreateInstance<CharacterData>(); }
  public enum TargetMethod {
    kRandom,
    kClassRate,
    kLowestHP,
    kHiestHP,
    kLowestParameter,
    kHiestParameter,
    kLastActionCharacterTarget,
  }
  public int character_id_;
  public int asset_id_;
  public int rarity_;
  public string character_name_ = string.Empty;
  public CharacterClass character_class_;
  public CharacterGroup group_ = CharacterGroup.kGreen;
  public CharacterSex sex_;
  public int hp_ = 100;
  public int attack_ = 100;
  public int defense_ = 100;
  public int recover_ = 10;
  public int guts_ = 100;
  public string skill_name_ = string.Empty;
  public string cooperation_skill_name_ = string.Empty;
  public string last_cooperation_skill_name_ = string.Empty;
  public int skill_level_ = 1;
  public int skill_cost_ = 30;
  public string skill_description_ = string.Empty;
  public AbilityData[] abilitys_ = new AbilityData[0];
  public int friendship_level_ = 1;
  public int size_x_ = 1;
  public int size_y_ = 1;
  public int[] drop_type_ = new int[0];
  public int guren_ = 1000;

  public bool boss_flag_;
  public TargetMethod target_method_;
  public int action_order_;

  public string ai_name_ = string.Empty;

  public string source_skill_name_ = string.Empty;

  /// <summary>
  /// Strips the first '(', the last ')', the first '&lt;' and the last '&gt;' from source, and
  /// after each removal shifts the later recorded positions left by one so they still point into
  /// the shortened string. skill_name_ gets the whole stripped text, cooperation_skill_name_ the
  /// text that lay between the parentheses, and last_cooperation_skill_name_ the text between the
  /// angle brackets. Example: "Fire(Blaze)&lt;Inferno&gt;" gives "FireBlazeInferno", "Blaze" and
  /// "Inferno". A missing opening mark counts as position 0 and a missing closing mark as the end,
  /// so "Fire" sets all three fields to "Fire".
  /// </summary>
  public void ParseSkillName(string source) {
    int[] end_brackets = new int[4];
    end_brackets[0] = source.IndexOf('(');
    end_brackets[1] = source.LastIndexOf(')');
    end_brackets[2] = source.IndexOf('<');
    end_brackets[3] = source.LastIndexOf('>');
    for (int i = 0; i < 4; ++i) {
      if (end_brackets[i] >= 0) {
        source = source.Remove(end_brackets[i], 1);
        for (int j = 0; j < 4; ++j) {
          if (end_brackets[i] < end_brackets[j]) {
            -- end_brackets[j];
          }
        }
      }
    }
    if (end_brackets[0] < 0) {
      end_brackets[0] = 0;
    }
    if (end_brackets[1] < 0) {
      end_brackets[1] = source.Length;
    }
    if (end_brackets[2] < 0) {
      end_brackets[2] = 0;
    }
    if (end_brackets[3] < 0) {
      end_brackets[3] = source.Length;
    }
    skill_name_ = source;
    // A closing mark before its opening one would give a negative length; clamping yields an empty
    // name instead.
    if (end_brackets[1] < end_brackets[0]) {
      end_brackets[1] = end_brackets[0];
    }
    cooperation_skill_name_ = source.Substring(end_brackets[0], end_brackets[1] - end_brackets[0]);
    if (end_brackets[3] < end_brackets[2]) {
      end_brackets[3] = end_brackets[2];
    }
    last_cooperation_skill_name_ = source.Substring(end_brackets[2], end_brackets[3] - end_brackets[2]);
  }

  public static string GetCharacterIdString(int character_id) {
    // Zero-pads to eight digits, e.g. 123 becomes "00000123".
    return character_id.ToString("D8");
  }

  public string GetCharacterIdString() {
    return GetCharacterIdString(character_id_);
  }

  public static string GetAssetIdString(int asset_id) {
    return asset_id.ToString("D8");
  }

  public string GetAssetIdString() {
    return GetAssetIdString(asset_id_);
  }


  public CharacterData Clone() {
    return Instantiate(this) as CharacterData;
  }

}

}
// namespace ellania.Battle

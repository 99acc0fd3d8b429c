/*
 * Describes one ability as a ScriptableObject asset: a condition, given by condition_type_ and a
 * single integer condition_parameter_, plus up to kMaxEffect effects, each with a trigger
 * probability, an EffectType and kMaxParameter integer parameters. The nested enums list the
 * allowed conditions, effect kinds, areas and target filters, and the battle code that uses the
 * asset decides how the parameters are read. New is the factory named by the
 * ObjectConvert.Constructor attribute and creates the asset through
 * ScriptableObject.CreateInstance.
 */
using UnityEngine;

namespace ellania.Battle {
[ObjectConvert.Constructor("New")]
public class AbilityData : ScriptableObject {
  public static AbilityData New() { return ScriptableObject.CreateInstance<AbilityData>(); }
  /// <summary>
  /// Unity stores enum fields as their integer value, so members must keep their positions; the two
  /// reserved entries hold 13 and 14 so kSelfClass stays 15 and kOnStartAttack 16.
  /// </summary>
  public enum ConditionType {
    kNone,
    kHpGreaterThanOrEqualTo,
    kHpLessThanOrEqualTo,
    kFriendKnockoutCount,
    kPartyPosition,
    kOnStartOfWave,
    kOnStartOfTurn,
    kOnAttack,
    kOnDamage,
    kOnCooperationAttack,
    kOnCaltavan,
    kOnKnockout,
    kOnCritical,
    kReserved_13,
    kReserved_14,
    kSelfClass,
    kOnStartAttack,
  }
  public enum PartyPosition {
    kFront,
    kBack,
  }
  /// <summary>
  /// The reserved members likewise keep kAttackArea at 14 and kSkillCost at 17.
  /// </summary>
  public enum EffectType {
    kNone,
    kStatusUpFixed,
    kStatusUpRate,
    kSendDamageBonus,
    kReceiveDamageBonus,
    kBuffer,
    kRecoverHP,
    kGurenUp,
    kExpUp,
    kFriendryExpUp,
    kDropUp,
    kBattlePiece,
    kRecoverAp,
    kReserved_13,
    kAttackArea,
    kCritical,
    kAntiDebuffer,
    kSkillCost,
    kReserved_18,
  };
  public enum EffectArea {
    kSelf,
    kFriendParty,
    kFriendPartyFront,
    kFriendPartyBack,
    kSelfRow,
    kSelfFront,
    kSelfBack,
    kTarget,
    kOpponentParty,
    kOpponentPartyFront,
    kOpponentPartyBack,
  };
  public enum EffectTargetFilter {
    kNone,
    kClass,
    kGroup,
    kSex,
    kCharacter,
    kBuffer,
    kLastTarget,
    kBoss,
  };
  public enum EffectTargetParameter {
    kPower,
    kDefence,
    kRecovery,
    kGuts,
    kHp,
  };
  public enum EffectTargetFilterLastTarget {
    kNotLastTarget,
    kLastTarget,
  };
  public enum EffectTargetFilterBoss {
    kNotBoss,
    kBoss,
  };

  [System.Serializable]
  public class Effect {
    public const int kMaxParameter = 6;
    public int trigger_probability_;
    public EffectType type_;
    public int[] parameters_ = new int[kMaxParameter];
  }
  public const int kMaxEffect = 3;
  // Condition.
  [HideInInspector]
  public ConditionType condition_type_;
  [HideInInspector]
  public int condition_parameter_;
  [HideInInspector]
  public Effect[] effects_ = new Effect[kMaxEffect];

}

}
// namespace ellania.Battle

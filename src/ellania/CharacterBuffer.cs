/*
 * Represents one timed status effect on a battle character, built from a loosely typed argument
 * array whose first two entries are the kind and turn count and whose remaining entries become
 * float parameters. The constructor classifies the effect once, choosing its buff or debuff side,
 * its icon and its label from the kind and the signs of its parameters. OnEvent is then called
 * with kEnable to apply the effect to a Character, mostly by registering a value node in that
 * character's CharacterEffect parameters, and with kDisable to take that same node back out. The
 * public turn setter and the LinkedListNode leave turn counting and list membership to the owner.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ellania {
    namespace Battle {
        public class CharacterBuffer {
            /// <summary>
            /// Integer order matters: CharacterEffect sizes its anti_debuffer array by kMax, and
            /// CharacterBufferList sorts buffers of the same side by this value, so new kinds
            /// belong before kMax.
            /// </summary>
            public enum Kind {
                kDamageOverTime,
                kCantAction,
                kPower,
                kDefense,
                kRecover,
                kReduceDamage,
                kIgnoreBlock,
                kCantBlock,
                kTarget,
                kCantCooperation,
                kCooperationTimeBonus,
                kInvincible,
                kPersistence,
                kArmor,
                kReceiveRecover,
                kCantResurrection,
                kGuts,
                kCritical,

                kMax,
            }

            /// <summary>
            /// kBuffer (0) sorts ahead of kDebuffer (1) in CharacterBufferList's comparison.
            /// </summary>
            public enum Side {
                kBuffer,
                kDebuffer,
            }

            public enum Event {
                kEnable,
                kDisable,
            }

            /// <summary>
            /// Created once in the constructor around this instance, so an owner can link it into a
            /// LinkedList&lt;CharacterBuffer&gt; and unlink it in constant time without searching.
            /// </summary>
            LinkedListNode<CharacterBuffer> node_;
            Kind kind_;
            int turn_;
            /// <summary>
            /// Every element is a boxed float, even mode flags and indices, so reads unbox with
            /// (float) before any (int) cast; unboxing a boxed float straight to int would throw
            /// InvalidCastException.
            /// </summary>
            object[] parameter_;
            /// <summary>
            /// Holds the node returned by NewNode on kEnable, so kDisable can remove the same node
            /// it added.
            /// </summary>
            BattleEffectParameterNodeNonGenericPart effect_node_;

            Side side_;
            string icon_name_ = string.Empty;
            string effect_name_ = string.Empty;

            /// <summary>
            /// arguments[0] is the Kind, arguments[1] the turn count and the rest are parameters;
            /// for example {2, 3, 1, 0.25} gives kPower for 3 turns with parameter_ {1f, 0.25f}.
            /// Fewer than two entries throws before any field is set.
            /// </summary>
            public CharacterBuffer(object[] arguments) {
                node_ = new LinkedListNode<CharacterBuffer>(this);
                kind_ = (Kind)Convert.ToInt32(arguments[0]);
                turn_ = Convert.ToInt32(arguments[1]);
                parameter_ = new object[arguments.Length - 2];
                for (int i = 0; i < parameter_.Length; ++i) {
                    parameter_[i] = Convert.ToSingle(arguments[2 + i]);
                }
                // Runs last because it reads parameter_ to pick the side and labels.
                Initialize();
            }

            public LinkedListNode<CharacterBuffer> node { get { return node_; } }

            public Kind kind { get { return kind_; } }

            /// <summary>
            /// Writable so the owner can adjust the remaining turns; nothing in this class reads
            /// it.
            /// </summary>
            public int turn { get { return turn_; } set { turn_ = value; } }

            public Side side { get { return side_; } }

            public string icon_name { get { return icon_name_; } }

            public string effect_name { get { return effect_name_; } }


            /// <summary>
            /// Dispatches on kind_: kEnable applies the effect to the given character and kDisable
            /// undoes it. For kinds that use effect_node_, kDisable relies on an earlier kEnable
            /// having set the node. Kinds whose case only breaks change nothing here on either
            /// event.
            /// </summary>
            public void OnEvent(Character character, Event e) {
                switch (kind_) {
                    case Kind.kDamageOverTime:
                        if (e == Event.kEnable) {
                            // Registers parameter 0 truncated to int; Initialize counts a negative
                            // value as a buff, so -50 gets the kBuffer side and a good-status
                            // icon.
                            effect_node_ = character.character_effect.damage_over_time_fixed.NewNode((int)(float)parameter_[0]);
                        } else if (e == Event.kDisable) {
                            effect_node_.Remove();
                        }
                        break;
                    case Kind.kCantAction:
                        break;
                    case Kind.kPower:
                        if (e == Event.kEnable) {
                            // Parameter 0 selects the mode: 0 adds parameter 1 as an integer to
                            // power_fixed, and any other value registers 1 + parameter 1 as a
                            // multiplier. So {1, 0.2} registers 1.2, {1, -0.3} registers 0.7 and
                            // {0, 40} registers 40. The int cast truncates, so a mode of 0.9 still
                            // selects the fixed branch.
                            if ((int)(float)parameter_[0] == 0) {
                                effect_node_ = character.character_effect.power_fixed.NewNode((int)(float)parameter_[1]);
                            } else {
                                effect_node_ = character.character_effect.power_rate.NewNode(1.0f + (float)parameter_[1]);
                            }
                        } else if (e == Event.kDisable) {
                            effect_node_.Remove();
                        }
                        break;
                    case Kind.kDefense:
                        if (e == Event.kEnable) {
                            // Same mode rule as kPower; the kRecover and kGuts cases below repeat
                            // it for their own fixed and rate parameters.
                            if ((int)(float)parameter_[0] == 0) {
                                effect_node_ = character.character_effect.defense_fixed.NewNode((int)(float)parameter_[1]);
                            } else {
                                effect_node_ = character.character_effect.defense_rate.NewNode(1.0f + (float)parameter_[1]);
                            }
                        } else if (e == Event.kDisable) {
                            effect_node_.Remove();
                        }
                        break;
                    case Kind.kRecover:
                        if (e == Event.kEnable) {
                            if ((int)(float)parameter_[0] == 0) {
                                effect_node_ = character.character_effect.recovery_fixed.NewNode((int)(float)parameter_[1]);
                            } else {
                                effect_node_ = character.character_effect.recovery_rate.NewNode(1.0f + (float)parameter_[1]);
                            }
                        } else if (e == Event.kDisable) {
                            effect_node_.Remove();
                        }
                        break;
                    case Kind.kReduceDamage:
                        if (e == Event.kEnable) {
                            // Parameter 0 is the fraction of damage removed, and the registered
                            // receive-damage multiplier is 1 - p floored at 0: 0.3 gives 0.7, and
                            // 1.5 gives 0 rather than a negative multiplier.
                            effect_node_ = character.character_effect.receive_damage_rate.NewNode(Mathf.Max(1.0f - (float)parameter_[0], 0));
                        } else if (e == Event.kDisable) {
                            effect_node_.Remove();
                        }
                        break;
                    case Kind.kIgnoreBlock:
                        break;
                    case Kind.kCantBlock:
                        break;
                    case Kind.kTarget:
                        if (e == Event.kEnable) {
                            Character buffer_target_character = null;
                            // A non-negative index picks that slot from the opposing party's
                            // characters; a negative one leaves the forced target null, which
                            // Initialize labels with a different icon and name than a fixed index.
                            var index = (int)(float)parameter_[0];
                            if (index >= 0) buffer_target_character = character.party.opponent_party.characters[index];
                            character.buffer_target_character = buffer_target_character;
                        } else if (e == Event.kDisable) {
                            // Clears the target outright, whatever another buffer may have set.
                            character.buffer_target_character = null;
                        }
                        break;
                    case Kind.kCantCooperation:
                        break;
                    case Kind.kCooperationTimeBonus:
                        if (e == Event.kEnable) {
                            // Passes parameter 0 unchanged as a float, with no fixed or rate mode.
                            effect_node_ = character.character_effect.cooperation_time_bonus.NewNode((float)parameter_[0]);
                        } else if (e == Event.kDisable) {
                            effect_node_.Remove();
                        }
                        break;
                    case Kind.kInvincible:
                        break;
                    case Kind.kPersistence:
                        break;
                    case Kind.kArmor:
                        if (e == Event.kEnable) {
                            // Assigns rather than registering a node: armor_point becomes
                            // parameter 0 on enable and 0 on disable, independent of any other
                            // armor buffer.
                            character.armor_point = (int)(float)parameter_[0];
                        } else if (e == Event.kDisable) {
                            character.armor_point = 0;
                        }
                        break;
                    case Kind.kReceiveRecover:
                        if (e == Event.kEnable) {
                            // Registers 1 + parameter 0 as a multiplier, so 0.5 gives 1.5 and -0.5
                            // gives 0.5.
                            effect_node_ = character.character_effect.receive_recover_rate.NewNode(1 + (float)parameter_[0]);
                        } else if (e == Event.kDisable) {
                            effect_node_.Remove();
                        }
                        break;
                    case Kind.kCantResurrection:
                        break;
                    case Kind.kGuts:
                        if (e == Event.kEnable) {
                            if ((int)(float)parameter_[0] == 0) {
                                effect_node_ = character.character_effect.guts_fixed.NewNode((int)(float)parameter_[1]);
                            } else {
                                effect_node_ = character.character_effect.guts_rate.NewNode(1.0f + (float)parameter_[1]);
                            }
                        } else if (e == Event.kDisable) {
                            effect_node_.Remove();
                        }
                        break;
                    case Kind.kCritical:
                        if (e == Event.kEnable) {
                            if ((int)(float)parameter_[0] == 0) {
                                // The fixed branch passes parameter 1 as a float without
                                // truncation, because critical_probability_fixed holds floats;
                                // 0.05 stays 0.05.
                                effect_node_ = character.character_effect.critical_probability_fixed.NewNode((float)parameter_[1]);
                            } else {
                                effect_node_ = character.character_effect.critical_probability_rate.NewNode(1.0f + (float)parameter_[1]);
                            }
                        } else if (e == Event.kDisable) {
                            effect_node_.Remove();
                        }
                        break;
                }
            }

            /// <summary>
            /// Maps an event to one int for the callback: truncated parameter 0 on enable and 0 on
            /// disable.
            /// </summary>
            void IntParameterBuffer(Event e, Action<int> action) {
                if (e == Event.kEnable) {
                    action((int)(float)parameter_[0]);
                } else if (e == Event.kDisable) {
                    action(0);
                }
            }
            /// <summary>
            /// Computes a stat from a base value. On enable, mode 0 adds truncated parameter 1, and
            /// other modes scale by 1 + parameter 1 and floor; on disable it returns the base. With
            /// base 100, {0, 10} gives 110, {1, 0.25} gives 125 and {1, -0.5} gives 50.
            /// </summary>
            void FixedAndRateParameterBuffer(Event e, Action<int> action, int parameter) {
                if (e == Event.kEnable) {
                    if ((int)(float)parameter_[0] == 0) {
                        action(parameter + (int)(float)parameter_[1]);
                    } else {
                        action(Mathf.FloorToInt(parameter * (1 + (float)parameter_[1])));
                    }
                } else if (e == Event.kDisable) {
                    action(parameter);
                }
            }


            /// <summary>
            /// Fixes side_, icon_name_ and effect_name_ once from the kind and parameter signs;
            /// nothing recomputes them if the parameters change later. An empty icon_name_ makes
            /// CharacterBufferIcon skip the buffer, while CharacterBufferList still lists it.
            /// </summary>
            void Initialize() {
                switch (kind_) {
                    case Kind.kDamageOverTime:
                        // The sign test is the reverse of the stat kinds: a negative per-turn
                        // value is the buff, and zero or positive is the debuff.
                        side_ = ((float)parameter_[0] < 0.0f) ? Side.kBuffer : Side.kDebuffer;
                        if (side_ == Side.kBuffer) {
                            icon_name_ = "status_good_00";
                            effect_name_ = "継続回復";
                        } else {
                            icon_name_ = "status_bad_00";
                            effect_name_ = "継続ダメージ";
                        }
                        break;
                    case Kind.kCantAction:
                        side_ = Side.kDebuffer;
                        icon_name_ = "status_bad_01";
                        effect_name_ = "行動不能";
                        break;
                    case Kind.kPower:
                        // For mode-based kinds the sign of parameter 1 decides, and zero counts as
                        // a buff in both fixed and rate modes.
                        side_ = ((float)parameter_[1] >= 0.0f) ? Side.kBuffer : Side.kDebuffer;
                        if (side_ == Side.kBuffer) {
                            icon_name_ = "status_good_01";
                            effect_name_ = "攻撃力アップ";
                        } else {
                            icon_name_ = "status_bad_02";
                            effect_name_ = "攻撃力ダウン";
                        }
                        break;
                    case Kind.kDefense:
                        side_ = ((float)parameter_[1] >= 0.0f) ? Side.kBuffer : Side.kDebuffer;
                        if (side_ == Side.kBuffer) {
                            icon_name_ = "status_good_02";
                            effect_name_ = "防御力アップ";
                        } else {
                            icon_name_ = "status_bad_03";
                            effect_name_ = "防御力ダウン";
                        }
                        break;
                    case Kind.kRecover:
                        side_ = ((float)parameter_[1] >= 0.0f) ? Side.kBuffer : Side.kDebuffer;
                        if (side_ == Side.kBuffer) {
                            icon_name_ = "status_good_13";
                            effect_name_ = "回復力アップ";
                        } else {
                            icon_name_ = "status_bad_04";
                            effect_name_ = "回復力ダウン";
                        }
                        break;
                    case Kind.kReduceDamage:
                        side_ = Side.kBuffer;
                        icon_name_ = "status_good_03";
                        effect_name_ = "ダメージ軽減";
                        break;
                    case Kind.kIgnoreBlock:
                        side_ = Side.kBuffer;
                        icon_name_ = string.Empty;
                        effect_name_ = "BLOCK無視";
                        break;
                    case Kind.kCantBlock:
                        side_ = Side.kDebuffer;
                        icon_name_ = "status_bad_05";
                        effect_name_ = "BLOCK不可";
                        break;
                    case Kind.kTarget:
                        side_ = Side.kDebuffer;
                        // Uses the same index test as OnEvent, so the label matches whether a
                        // specific character is targeted.
                        var index = (int)(float)parameter_[0];
                        if (index >= 0) {
                            icon_name_ = "status_bad_06";
                            effect_name_ = "標的固定";
                        } else {
                            icon_name_ = "status_bad_07";
                            effect_name_ = "標的ランダム";
                        }
                        break;
                    case Kind.kCantCooperation:
                        side_ = Side.kDebuffer;
                        icon_name_ = string.Empty;
                        effect_name_ = "連携不可";
                        break;
                    case Kind.kCooperationTimeBonus:
                        side_ = Side.kBuffer;
                        icon_name_ = "status_good_04";
                        effect_name_ = "連携時間強化";
                        break;
                    case Kind.kInvincible:
                        side_ = Side.kBuffer;
                        icon_name_ = "status_good_05";
                        effect_name_ = "無敵";
                        break;
                    case Kind.kPersistence:
                        side_ = Side.kBuffer;
                        icon_name_ = string.Empty;
                        effect_name_ = "不屈";
                        break;
                    case Kind.kArmor:
                        side_ = Side.kBuffer;
                        icon_name_ = "status_good_06";
                        effect_name_ = "アーマー";
                        break;
                    case Kind.kReceiveRecover:
                        // This compares parameter 0 with 0, matching OnEvent, which applies
                        // 1 + parameter 0.
                        side_ = ((float)parameter_[0] >= 0.0f) ? Side.kBuffer : Side.kDebuffer;
                        if (side_ == Side.kBuffer) {
                            icon_name_ = string.Empty;
                            effect_name_ = "被回復力アップ";
                        } else {
                            icon_name_ = string.Empty;
                            effect_name_ = "被回復力ダウン";
                        }
                        break;
                    case Kind.kCantResurrection:
                        side_ = Side.kDebuffer;
                        icon_name_ = "status_bad_08";
                        effect_name_ = "復活不可";
                        break;
                    case Kind.kGuts:
                        side_ = ((float)parameter_[1] >= 0.0f) ? Side.kBuffer : Side.kDebuffer;
                        if (side_ == Side.kBuffer) {
                            icon_name_ = "status_good_14";
                            effect_name_ = "ガッツアップ";
                        } else {
                            icon_name_ = "status_bad_12";
                            effect_name_ = "ガッツダウン";
                        }
                        break;
                    case Kind.kCritical:
                        side_ = ((float)parameter_[1] >= 0.0f) ? Side.kBuffer : Side.kDebuffer;
                        if (side_ == Side.kBuffer) {
                            icon_name_ = "status_good_07";
                            effect_name_ = "クリティカル率\nアップ";
                        } else {
                            icon_name_ = "status_bad_11";
                            effect_name_ = "クリティカル率\nダウン";
                        }
                        break;
                }
            }
        }
    }
}

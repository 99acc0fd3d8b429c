/*
 * Holds the stacked battle modifiers of one character as BattleEffectParameter objects, each
 * created with a starting value and a two-argument combining function. Fixed parameters use
 * addition from 0, rate parameters mostly use multiplication from 1, flags use OR from false, and
 * normal_attack_area uses -1 with a first-value-wins function, so each starting value is neutral
 * for its function. CharacterBuffer.OnEvent registers values into these parameters through NewNode
 * and removes them on disable, and RemoveAll clears every parameter at once. All fields stay null
 * until Initialize runs, so it must be called before any getter result is used or RemoveAll is
 * called.
 */
using UnityEngine;

namespace ellania {
    namespace Battle {
        public class CharacterEffect {
            BattleEffectParameter<int> hp_fixed_;
            BattleEffectParameter<float> hp_rate_;
            BattleEffectParameter<int> power_fixed_;
            BattleEffectParameter<float> power_rate_;
            BattleEffectParameter<int> defense_fixed_;
            BattleEffectParameter<float> defense_rate_;
            BattleEffectParameter<int> recovery_fixed_;
            BattleEffectParameter<float> recovery_rate_;
            BattleEffectParameter<int> guts_fixed_;
            BattleEffectParameter<float> guts_rate_;
            BattleEffectParameter<float> send_damage_rate_;
            BattleEffectParameter<float> receive_damage_rate_;
            BattleEffectParameter<float> receive_recover_rate_;

            /// <summary>
            /// Unlike most rate parameters, damage_over_time_rate_ is additive from 0 rather than
            /// multiplicative from 1.
            /// </summary>
            BattleEffectParameter<int> damage_over_time_fixed_;
            BattleEffectParameter<float> damage_over_time_rate_;

            /// <summary>
            /// critical_probability_fixed_ is float-typed and additive, so fractional probabilities
            /// such as 0.05 are kept without truncation, matching the float that CharacterBuffer
            /// passes for its fixed critical value.
            /// </summary>
            BattleEffectParameter<float> critical_probability_fixed_;
            BattleEffectParameter<float> critical_probability_rate_;

            BattleEffectParameter<float> anti_debuffer_all_;
            /// <summary>
            /// One additive parameter for each CharacterBuffer.Kind value below kMax, so the array
            /// has 18 entries.
            /// </summary>
            BattleEffectParameter<float>[] anti_debuffer_;

            BattleEffectParameter<int> skill_cost_fixed_;
            BattleEffectParameter<float> skill_cost_rate_;

            BattleEffectParameter<bool> ignore_block_;
            BattleEffectParameter<bool> cant_block_;
            BattleEffectParameter<bool> cant_cooperation_;
            BattleEffectParameter<float> cooperation_time_bonus_;
            BattleEffectParameter<bool> cant_resurrection_;

            BattleEffectParameter<float> damage_reflection_rate_;

            BattleEffectParameter<float> hp_takeover_rate_;

            BattleEffectParameter<int> normal_attack_area_;


            /// <summary>
            /// Getters return the live parameter objects, so callers such as CharacterBuffer add
            /// and remove nodes on the character's own state.
            /// </summary>
            public BattleEffectParameter<int> hp_fixed { get { return hp_fixed_; } }
            public BattleEffectParameter<float> hp_rate { get { return hp_rate_; } }

            public BattleEffectParameter<int> power_fixed { get { return power_fixed_; } }
            public BattleEffectParameter<float> power_rate { get { return power_rate_; } }

            public BattleEffectParameter<int> defense_fixed { get { return defense_fixed_; } }
            public BattleEffectParameter<float> defense_rate { get { return defense_rate_; } }

            public BattleEffectParameter<int> recovery_fixed { get { return recovery_fixed_; } }
            public BattleEffectParameter<float> recovery_rate { get { return recovery_rate_; } }

            public BattleEffectParameter<int> guts_fixed { get { return guts_fixed_; } }
            public BattleEffectParameter<float> guts_rate { get { return guts_rate_; } }

            public BattleEffectParameter<float> send_damage_rate { get { return send_damage_rate_; } }
            public BattleEffectParameter<float> receive_damage_rate { get { return receive_damage_rate_; } }
            public BattleEffectParameter<float> receive_recover_rate { get { return receive_recover_rate_; } }

            public BattleEffectParameter<int> damage_over_time_fixed { get { return damage_over_time_fixed_; } }
            public BattleEffectParameter<float> damage_over_time_rate { get { return damage_over_time_rate_; } }

            public BattleEffectParameter<float> critical_probability_fixed { get { return critical_probability_fixed_; } }
            public BattleEffectParameter<float> critical_probability_rate { get { return critical_probability_rate_; } }

            public BattleEffectParameter<float> anti_debuffer_all { get { return anti_debuffer_all_; } }
            /// <summary>
            /// Returns the array itself, so callers can index it and work on its elements directly.
            /// </summary>
            public BattleEffectParameter<float>[] anti_debuffer { get { return anti_debuffer_; } }

            public BattleEffectParameter<int> skill_cost_fixed { get { return skill_cost_fixed_; } }
            public BattleEffectParameter<float> skill_cost_rate { get { return skill_cost_rate_; } }

            public BattleEffectParameter<bool> ignore_block { get { return ignore_block_; } }
            public BattleEffectParameter<bool> cant_block { get { return cant_block_; } }
            public BattleEffectParameter<bool> cant_cooperation { get { return cant_cooperation_; } }
            public BattleEffectParameter<float> cooperation_time_bonus { get { return cooperation_time_bonus_; } }
            public BattleEffectParameter<bool> cant_resurrection { get { return cant_resurrection_; } }

            public BattleEffectParameter<float> damage_reflection_rate { get { return damage_reflection_rate_; } }

            public BattleEffectParameter<float> hp_takeover_rate { get { return hp_takeover_rate_; } }

            public BattleEffectParameter<int> normal_attack_area { get { return normal_attack_area_; } }

            /// <summary>
            /// Creates fresh parameters; calling it again replaces every field with new objects
            /// instead of clearing the existing ones.
            /// </summary>
            public void Initialize() {
                hp_fixed_ = new BattleEffectParameter<int>(0, AdditionInt);
                // MultiplicationFloat(1.2f, 0.7f) is 0.84, while AdditionInt(40, -10) is 30; that
                // is the difference between the rate half and the fixed half of each stat pair.
                hp_rate_ = new BattleEffectParameter<float>(1, MultiplicationFloat);

                power_fixed_ = new BattleEffectParameter<int>(0, AdditionInt);
                power_rate_ = new BattleEffectParameter<float>(1, MultiplicationFloat);

                defense_fixed_ = new BattleEffectParameter<int>(0, AdditionInt);
                defense_rate_ = new BattleEffectParameter<float>(1, MultiplicationFloat);

                recovery_fixed_ = new BattleEffectParameter<int>(0, AdditionInt);
                recovery_rate_ = new BattleEffectParameter<float>(1, MultiplicationFloat);

                guts_fixed_ = new BattleEffectParameter<int>(0, AdditionInt);
                guts_rate_ = new BattleEffectParameter<float>(1, MultiplicationFloat);

                send_damage_rate_ = new BattleEffectParameter<float>(1, MultiplicationFloat);
                // receive_damage_rate_ receives CharacterBuffer's clamped 1 - p values, and under
                // multiplication a factor of 0 makes the whole product 0.
                receive_damage_rate_ = new BattleEffectParameter<float>(1, MultiplicationFloat);
                receive_recover_rate_ = new BattleEffectParameter<float>(1, MultiplicationFloat);

                damage_over_time_fixed_ = new BattleEffectParameter<int>(0, AdditionInt);
                damage_over_time_rate_ = new BattleEffectParameter<float>(0, AdditionFloat);

                critical_probability_fixed_ = new BattleEffectParameter<float>(0, AdditionFloat);
                critical_probability_rate_ = new BattleEffectParameter<float>(1, MultiplicationFloat);

                anti_debuffer_all_ = new BattleEffectParameter<float>(0, AdditionFloat);
                // kMax is the count of kinds, so the loop fills 18 parameters, one per kind.
                anti_debuffer_ = new BattleEffectParameter<float>[(int)CharacterBuffer.Kind.kMax];
                for (int i = 0; i < anti_debuffer_.Length; ++i) {
                    anti_debuffer_[i] = new BattleEffectParameter<float>(0, AdditionFloat);
                }

                skill_cost_fixed_ = new BattleEffectParameter<int>(0, AdditionInt);
                skill_cost_rate_ = new BattleEffectParameter<float>(1, MultiplicationFloat);

                ignore_block_ = new BattleEffectParameter<bool>(false, OrBool);
                cant_block_ = new BattleEffectParameter<bool>(false, OrBool);
                cant_cooperation_ = new BattleEffectParameter<bool>(false, OrBool);
                // Additive from 0 and fed CharacterBuffer's raw parameter, so AdditionFloat(1.5f,
                // 1.5f) gives 3.
                cooperation_time_bonus_ = new BattleEffectParameter<float>(0, AdditionFloat);
                cant_resurrection_ = new BattleEffectParameter<bool>(false, OrBool);

                damage_reflection_rate_ = new BattleEffectParameter<float>(0, AdditionFloat);

                hp_takeover_rate_ = new BattleEffectParameter<float>(0, AdditionFloat);

                // Returns the first value other than -1 that it meets: (-1, 3) gives 3 and (3, 5)
                // stays 3, so later values do not override an area already set.
                normal_attack_area_ = new BattleEffectParameter<int>(-1, (int current, int value) => {
                    if (current == -1) current = value;
                    return current;
                });
            }

            /// <summary>
            /// Calls RemoveAllNode on every parameter, including each anti_debuffer_ slot, while
            /// keeping the parameter objects; the fields must already have been set by Initialize.
            /// </summary>
            public void RemoveAll() {
                hp_fixed_.RemoveAllNode(); ;
                hp_rate_.RemoveAllNode(); ;

                power_fixed_.RemoveAllNode(); ;
                power_rate_.RemoveAllNode(); ;

                defense_fixed_.RemoveAllNode(); ;
                defense_rate_.RemoveAllNode(); ;

                recovery_fixed_.RemoveAllNode(); ;
                recovery_rate_.RemoveAllNode(); ;

                guts_fixed_.RemoveAllNode(); ;
                guts_rate_.RemoveAllNode(); ;

                send_damage_rate_.RemoveAllNode(); ;
                receive_damage_rate_.RemoveAllNode(); ;
                receive_recover_rate_.RemoveAllNode(); ;

                damage_over_time_fixed_.RemoveAllNode(); ;
                damage_over_time_rate_.RemoveAllNode(); ;

                critical_probability_fixed_.RemoveAllNode(); ;
                critical_probability_rate_.RemoveAllNode(); ;

                anti_debuffer_all_.RemoveAllNode(); ;
                for (int i = 0; i < anti_debuffer_.Length; i++) {
                    anti_debuffer_[i].RemoveAllNode(); ;
                }

                skill_cost_fixed_.RemoveAllNode(); ;
                skill_cost_rate_.RemoveAllNode(); ;

                ignore_block_.RemoveAllNode(); ;
                cant_block_.RemoveAllNode(); ;
                cant_cooperation_.RemoveAllNode(); ;
                cooperation_time_bonus_.RemoveAllNode(); ;
                cant_resurrection_.RemoveAllNode(); ;

                damage_reflection_rate_.RemoveAllNode(); ;

                hp_takeover_rate_.RemoveAllNode(); ;

                normal_attack_area_.RemoveAllNode(); ;
            }

            /// <summary>
            /// These are the combining functions passed to the parameters. AdditionInt wraps on
            /// overflow in the default unchecked context, so int.MaxValue + 1 gives int.MinValue.
            /// </summary>
            static int AdditionInt(int lhs, int rhs) {
                return lhs + rhs;
            }
            static float AdditionFloat(float lhs, float rhs) {
                return lhs + rhs;
            }
            static float MultiplicationFloat(float lhs, float rhs) {
                return lhs * rhs;
            }
            /// <summary>
            /// Logical OR makes a flag true as soon as any combined value is true.
            /// </summary>
            static bool OrBool(bool lhs, bool rhs) {
                return lhs || rhs;
            }
        }
    }
}

/*
 * Drives automatic attacks for the turn party in a strongest-playoff battle, one character at a
 * time. Every 0.5 seconds OnUpdate starts an attack for the first character in action order that
 * can act and has not acted. The state finishes once the opponent party is no longer alive or the
 * turn party has acted. Targets come first from the buffered target, then from the character's
 * target method among opponents with positive imaginary_damaged_hp, then from a random living
 * opponent.
 */
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：攻撃（アクティブスキル）
    /// </summary>
    [ActionCategory("BattleMain")]
    public class StrongestPlayoff_AttackState : FsmStateAction
    {
        //========================================================================================
        // 変数
        //========================================================================================
        float auto_interval_timer_;

        //========================================================================================
        // 関数
        //========================================================================================
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
            auto_interval_timer_ = 0f;
        }

        /// <summary>
        /// 毎フレーム行う処理
        /// </summary>
        public override void OnUpdate()
        {
            BattleScene scene = BattleScene.instance;
            Party turn_party = scene.turn_party;
            Party opponent_party = turn_party.opponent_party;

            if (opponent_party.IsAlive() && !turn_party.Acted())
            {
                auto_interval_timer_ -= Time.deltaTime;
                if (auto_interval_timer_ <= 0f)
                {
                    // Reset before the search, so a full interval passes even when no character
                    // could start an attack.
                    auto_interval_timer_ = 0.5f;

                    foreach (Character character in turn_party.action_order)
                    {
                        if (character.CanAction() && !character.acted)
                        {
                            StartCharacterAttack(scene, character);
                            break;
                        }
                    }
                }
            }
            else
            {
                Finish();
            }
        }

        void StartCharacterAttack(BattleScene scene, Character character)
        {
            Character target = character.GetBufferTargetCharacter();
            if (target == null)
            {
                Party opponent_party = character.party.opponent_party;
                Character[] targets = opponent_party.GetCharacterArray(TargetCharacterFunc);
                if (targets.Length > 0)
                {
                    target = character.GetTargetUseTargetMethod(targets, character.data.target_method_);
                }
                else
                {
                    targets = opponent_party.GetCharacterArray(Party.CharacterIsAlive);

                    if (targets.Length > 0)
                    {
                        // Reached only when no living opponent has imaginary_damaged_hp above
                        // zero.
                        target = targets[scene.random.Range(0, targets.Length)];
                    }
                }
            }

            // With no target, acted stays false and the same character is tried again on the next
            // interval.
            if (target != null)
            {
                character.acted = true;
                character.Action("attack", target);
            }
        }

        bool TargetCharacterFunc(Character character)
        {
            // Keeps opponents that are alive and whose imaginary_damaged_hp is still above zero.
            return character.is_alive && character.imaginary_damaged_hp > 0;
        }
    }
}

/*
 * Runs a skill chain for the turn party. OnEnter finishes at once when guts are below
 * use_skill_guts_ or when no character qualifies. Otherwise it queues characters in action order,
 * spending guts as it goes, hides the background and party panel, and starts a SkillFlow. OnUpdate
 * finishes when the flow stops running. OnExit ends the flow, resets the chain counters and
 * restores the hidden objects.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：スキル発動
    /// </summary>
    [ActionCategory("BattleMain")]
    public class StrongestPlayoff_SkillState : FsmStateAction
    {
        //========================================================================================
        // 変数
        //========================================================================================
        SkillFlow skill_flow_;

        //========================================================================================
        // 関数
        //========================================================================================
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
            BattleScene scene = BattleScene.instance;
            Party turn_party = scene.turn_party;

            // スキル
            int guts = turn_party.guts;

            if (guts < turn_party.data.use_skill_guts_)
            {
                // 終了
                Finish();
                return;
            }

            Character[] action_order = turn_party.action_order;
            List<Character> skill_order_list = new List<Character>();
            for (int i = 0; i < action_order.Length; ++i)
            {
                Character character = action_order[i];
                // guts shrinks by each queued character's skill_cost, so later characters in
                // action order are checked against less. caltavan_chain records each character's
                // position in the chain, starting at 0.
                if (character.CanUseSkill(guts) && !character.acted)
                {
                    guts -= character.skill_cost;
                    character.caltavan_chain = skill_order_list.Count;
                    skill_order_list.Add(character);
                }
            }
            Character[] skill_order = skill_order_list.ToArray();

            if (skill_order.Length <= 0)
            {
                // 終了
                Finish();
                return;
            }

            // The party stores how many characters were queued; for example, two queued characters
            // give 2.
            turn_party.caltavan_chain = skill_order.Length;

            scene.caltavan_effects[0].SetActive(true);

            {
                tk2dSprite background_sprite = scene.background_sprite;
                if (background_sprite != null)
                {
                    background_sprite.gameObject.SetActive(false);
                }
            }
            scene.party_information_root.gameObject.SetActive(false);
            skill_flow_ = new SkillFlow();
            skill_flow_.Start(scene, turn_party, skill_order);
        }

        /// <summary>
        /// 毎フレーム行う処理
        /// </summary>
        public override void OnUpdate()
        {
            // スキル発動は終了したか
            if (!skill_flow_.is_running)
            {
                // 終了
                Finish();
            }
        }

        /// <summary>
        /// ステート終了時の処理
        /// </summary>
        public override void OnExit()
        {
            // Cleanup runs only when a flow was started, so an early finish in OnEnter changes
            // nothing here.
            if (skill_flow_ != null)
            {
                skill_flow_.End();
                skill_flow_ = null;
                BattleScene scene = BattleScene.instance;
                Party turn_party = scene.turn_party;

                // 連鎖数をリセット
                turn_party.linked_level = 0;
                // Chain level and chain counters are reset before the effects, background and
                // party panel are restored.
                turn_party.ResetCaltavanChain();

                // エフェクト消してexit返す

				{
					GameObject[] effects = scene.caltavan_effects;
					for (int i = 0; i < effects.Length; ++i)
					{
						effects[i].SetActive(false);
					}
					{
						tk2dSprite background_sprite = scene.background_sprite;
						if (background_sprite != null)
						{
							background_sprite.gameObject.SetActive(true);
						}
					}
					scene.party_information_root.gameObject.SetActive(true);
				}

            }
        }
    }
}

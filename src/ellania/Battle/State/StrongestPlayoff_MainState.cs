/*
 * Runs a whole strongest-playoff battle in one coroutine on scene.manual_updater. Each pass of the
 * loop is one turn for scene.turn_party. It runs start-of-turn hooks, an optional turn-change
 * sound and the readied battle piece. When guts reach the party's threshold it runs a skill chain,
 * then timed automatic attacks. It then waits for character scripts, jyara and guts recovery
 * objects, and runs end-of-turn hooks. The loop breaks when the opponent party is no longer alive
 * or the turn limit is reached, and then the state finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：メイン
    /// </summary>
    [ActionCategory("BattleMain")]
    public class StrongestPlayoff_MainState : FsmStateAction
    {
        //========================================================================================
        // 関数
        //========================================================================================
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
            BattleScene scene = BattleScene.instance;

            scene.manual_updater.StartCoroutine(StateCoroutine(scene));
        }

        /// <summary>
        /// コルーチン
        /// </summary>
        IEnumerator StateCoroutine(BattleScene scene)
        {
            while (true)
            {
                // ターン開始時の処理
                Party turn_party = scene.turn_party;
                Party opponent_party = turn_party.opponent_party;

                // ターン開始時の処理
                turn_party.OnStartOfTurn(true);
                // Both parties get the start-of-turn hook, with true only for the party whose turn
                // it is.
                opponent_party.OnStartOfTurn(false);

                // 行動できるか
                bool can_action = false;
                {
                    Character[] characters = turn_party.characters;
                    for (int i = 0; i < characters.Length; ++i)
                    {
                        if (characters[i].CanAction())
                        {
                            // One character able to act is enough to play the turn-change sound.
                            can_action = true;
                            break;
                        }
                    }
                }

                // SE
                if (can_action)
                {
                    scene.PlaySe("battle_turnchange");
                }

                // 重ね掛け表示
                BattlePieceData battle_piece_data = null;
                if (turn_party.ready_battle_piece_index >= 0)
                {
                    battle_piece_data = turn_party.data.battle_piece_data_[turn_party.ready_battle_piece_index];
                }

                bool battle_piece_effect = false;
                if (battle_piece_data != null)
                {
                    // A readied piece is tried when some character can act, or when its usage_ is
                    // non-zero even if no one can act.
                    if (can_action || (battle_piece_data.usage_ != 0))
                    {
                        battle_piece_effect = scene.StartBattlePieceActionAutoTarget(scene.turn_party, battle_piece_data);
                        if (battle_piece_effect && (battle_piece_data.usage_ == 0))
                        {
                            StrongestPlayoffPartyInformationWindow turn_party_information_window = scene.strongest_playoff_left_party_information_window;
                            if (turn_party != turn_party_information_window.party)
                            {
                                turn_party_information_window = scene.strongest_playoff_right_party_information_window;
                            }

                            BattlePieceObject battle_piece_object = turn_party_information_window.battle_piece_objects[turn_party.ready_battle_piece_index];
                            battle_piece_object.StartUseCoroutine();
                            // Only usage_ 0 pieces play the use animation on their side's window
                            // and clear the ready index to -1.
                            scene.turn_party.ready_battle_piece_index = -1;
                        }
                    }
                }

                if (battle_piece_effect)
                {
                    // Waits for the piece only when one actually started.
                    while (scene.is_battle_piece_running)
                    {
                        yield return null;
                    }
                }

                // スキル発動チェック
                int guts = turn_party.guts;
                // Skills are considered only once the party's guts reach use_skill_guts_.
                if (guts >= turn_party.data.use_skill_guts_)
                {
                    Character[] action_order = turn_party.action_order;

                    List<Character> skill_order_list = new List<Character>();
                    {
                        for (int i = 0; i < action_order.Length; ++i)
                        {
                            Character character = action_order[i];
                            // guts is a running budget in action order, and CanUseSkill is asked
                            // with what remains. Example: with 10 guts and skill costs of 4, the
                            // budget drops 10→6→2 as characters are queued. Each queued character
                            // gets caltavan_chain set to its position, starting at 0.
                            if (character.CanUseSkill(guts) && !character.acted)
                            {
                                guts -= character.skill_cost;
                                character.caltavan_chain = skill_order_list.Count;
                                skill_order_list.Add(character);
                            }
                        }
                    }
                    Character[] skill_order = skill_order_list.ToArray();

                    if (skill_order.Length > 0)
                    {
                        // The party's chain total equals the number of characters queued.
                        turn_party.caltavan_chain = skill_order.Length;

                        // スキル発動フロー開始
                        scene.caltavan_effects[0].SetActive(true);

                        {
                            tk2dSprite background_sprite = scene.background_sprite;
                            if (background_sprite != null)
                            {
                                background_sprite.gameObject.SetActive(false);
                            }
                        }
                        // The background and the party panel stay hidden while the skill flow runs
                        // and are restored after it ends.
                        scene.party_information_root.gameObject.SetActive(false);
                        SkillFlow skill_flow = new SkillFlow();
                        skill_flow.Start(scene, turn_party, skill_order);

                        while (skill_flow.is_running)
                        {
                            yield return null;
                        }

                        // End is called once is_running turns false. Then the chain counters are
                        // reset and every caltavan effect is turned off, not just the first one.
                        skill_flow.End();

                        // 連鎖数をリセット
                        turn_party.linked_level = 0;
                        turn_party.ResetCaltavanChain();
                        // エフェクト消してexit返す
                        {
                            GameObject[] effects = scene.caltavan_effects;
                            for (int i = 0; i < effects.Length; ++i)
                            {
                                effects[i].SetActive(false);
                            }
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

                // 自動攻撃
                {
                    // Starting at 0 makes the first attack try happen right after the first yield.
                    // Each later try comes 0.5 seconds of manual delta later.
                    float auto_interval_timer = 0f;
                    ManualUpdateDeltaTime delta_time = new ManualUpdateDeltaTime();
                    while (opponent_party.IsAlive() && !turn_party.Acted())
                    {
                        // The yield comes before the timer check, so the loop condition is
                        // rechecked after every step before any new attack.
                        yield return delta_time;
                        auto_interval_timer -= delta_time.value;
                        if (auto_interval_timer <= 0f)
                        {
                            auto_interval_timer = 0.5f;
                            foreach (Character character in turn_party.action_order)
                            {
                                if (character.CanAction() && !character.acted)
                                {
                                    // At most one attack starts per interval.
                                    StartCharacterAttack(scene, character);
                                    break;
                                }
                            }
                        }
                    }

                }
				
				{
					Character[] characters = turn_party.characters;
					// Waits until no turn-party character has a script running, so nothing started
					// this turn is still running when jyara release and end-of-turn hooks run.
					while (true)
					{
						bool action = false;
						for (int i = 0; i < characters.Length; ++i)
						{
							if (characters[i].is_script_running)
							{
								action = true;
								break;
							}
						}
						if (!action)
						{
							break;
						}
						yield return null;
					}
				}

                // ジュモを発生させておき、回復の終了を待ってから解放する
                scene.ReleaseJyaraJyaraObjectFromWaitHealOnly();

                // ガッツ回復を発動
                scene.SpawnGutsRecoverObject(scene.turn_party);

                // エンドオブターンイベントは帰って来て、ジュモ解放されるまで待つ
                while (scene.active_jyara_count > 0 || scene.GutsRecoverObjectIsActive())
                {
                    yield return null;
                }

                // 終わり
                turn_party.OnEndOfTurn(true);
                // Ends the turn for both parties, with true for the turn party, mirroring the
                // start-of-turn call.
                opponent_party.OnEndOfTurn(false);

                // 運擬似乱数出力
                scene.random.DebugOut();

                // ターン終了
                if (!opponent_party.IsAlive())
                {
                    // win is true only if the turn party is the player party, and the turn counter
                    // is raised once before leaving the loop.
                    scene.win = turn_party == scene.player_party;
                    scene.player_data.turn_++;
                    break;
                }

                // first_party_attacked flips on every pass, and turn_ only increases on passes
                // where it was already true, so one counted turn is two party turns. With the flag
                // false on the first pass, turn_ rises after passes 2, 4 and 6.
                if (scene.first_party_attacked)
                {
                    scene.player_data.turn_++;
                    // A turn_limit_ of 0 or less never times out. With a limit of 3 and turn_
                    // starting at 0, time_up is set after the sixth pass.
                    if (scene.rule_data.turn_limit_ > 0 && scene.player_data.turn_ >= scene.rule_data.turn_limit_)
                    {
                        scene.time_up = true;
                        break;
                    }
                }
                scene.first_party_attacked = !scene.first_party_attacked;
            }

            // 終了
			Finish();
			
        }

        /// <summary>
        /// Tries the buffered target first, then the target method over opponents with positive
        /// imaginary_damaged_hp, then a random living opponent. acted is set only when a target was
        /// found.
        /// </summary>
        static void StartCharacterAttack(BattleScene scene, Character character)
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
                        target = targets[scene.random.Range(0, targets.Length)];
                    }
                }
            }

			if (target != null)
			{
				character.acted = true;
				character.Action("attack", target);
			}
        }



        static bool TargetCharacterFunc(Character character)
        {
            return character.is_alive && character.imaginary_damaged_hp > 0;
        }
    }
}

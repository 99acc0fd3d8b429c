/*
 * Runs one skill round for a set of characters as a coroutine on the scene's manual updater, in a
 * fixed order: sound, cooperation production, pre-skill production, then each character's skill,
 * an optional pursuit, and post-skill production. For each acting character it picks a target,
 * marks the character as acted, takes the skill cost from party guts, starts the "skill" action
 * and waits until its script stops, so characters act strictly one after another. While the flow
 * runs it follows knockouts in the opposing party and locks the opponent once only one is left
 * alive; End removes that subscription and releases the lock. Start must be called before End,
 * because End reaches the opponent party through the party_ set in Start.
 */
using UnityEngine;
using System;
using System.Collections;

namespace ellania.Battle
{
    /// <summary>
    /// スキルフロー制御クラス
    /// </summary>
    public class SkillFlow
    {
        #region プロパティ

        /// <summary>
        /// スキルフロー動作中であるか
        /// </summary>
        public bool is_running
        {
            // Stays true from Start until the last step of MainCoroutine clears coroutine_, so it
            // also covers the pursuit and the post-skill production.
            get { return coroutine_ != null; }
        }

        #endregion

        /// <summary>
        /// 開始
        /// </summary>
        /// <param name="scene">操作対象 BattleMain の制御クラス</param>
        /// <param name="party">操作対象のパーティー</param>
        /// <param name="characters">スキル発動キャラクター</param>
        public void Start(BattleScene scene, Party party, Character[] characters)
        {
            // party_ has to be set first because CheckLastCharacterLock reads the opponent party
            // through it.
            party_ = party;
            // Clearing the lock and checking at once means an opponent who is already the only
            // survivor is locked now, without waiting for a knockout event.
            locked_last_character_ = null;
            CheckLastCharacterLock();
            // Every knockout in the opposing party re-runs the check; End removes this same
            // handler.
            party_.opponent_party.on_member_knockout += CheckLastCharacterLock;

            // is_running reads this handle, so it must be stored here; the coroutine clears it
            // again when it ends.
            coroutine_ = scene.manual_updater.StartCoroutine(MainCoroutine(scene, party, characters));
        }

        /// <summary>
        /// 終了
        /// </summary>
        public void End()
        {
            // Unsubscribes before party_ is cleared, because the opponent party can only be
            // reached through party_.
            party_.opponent_party.on_member_knockout -= CheckLastCharacterLock;
            party_ = null;
            // Releases the character that CheckLastCharacterLock locked, so a later Start begins
            // with no lock.
            if (locked_last_character_ != null)
            {
                locked_last_character_.Unlock();
                locked_last_character_ = null;
            }
        }

        #region privateメソッド

        /// <summary>
        /// 対象にするキャラクターを返す
        /// </summary>
        /// <param name="scene">操作対象 BattleMain の制御クラス</param>
        /// <param name="agent">スキル発動キャラクター</param>
        private Character GetTargetCharacter(BattleScene scene, Character agent)
        {
            // 予約ターゲットを探索
            var target = agent.GetBufferTargetCharacter();
            // Target order is: the agent's reserved target, then the player's chosen target
            // (skipped under the strongest_playoff_ rule), then the scene's next target in the
            // agent's opposing party; if all three give null, the caller skips this character.
            if (!scene.rule_data.strongest_playoff_ && target == null)
            {
                // プレーヤーの指定したターゲットを探索
                target = scene.GetPlayerTargetCharacter();
            }
            if (target == null)
            {
                // ターゲット生存確認と最寄のターゲットを探索
                target = scene.GetNextTargetCharacter(agent.party.opponent_party);
            }
            // Can be null; MainCoroutine and PursuitCoroutine then start no skill.
            return target;
        }

        /// <summary>
        /// 指定キャラクターのスキル発動
        /// </summary>
        /// <param name="scene">操作対象 BattleMain の制御クラス</param>
        /// <param name="agent">スキル発動キャラクター</param>
        /// <param name="target">ターゲットキャラクター</param>
        private void StartCharacterSkill(BattleScene scene, Character agent, Character target)
        {
            // OnCaltavan runs before the action starts; the matching reset of kOnCaltavan
            // abilities is deferred to the end of the skill's script.
            agent.OnCaltavan();
            // Declared as null first so the lambda can name itself and unsubscribe.
            Action on_end_of_script = null;
            on_end_of_script = () =>
            {
                // Removing itself means the handler runs once for this skill and is not carried
                // over to the agent's later scripts.
                agent.on_end_of_script -= on_end_of_script;
                agent.ResetAbilityActive(AbilityData.ConditionType.kOnCaltavan);
            };
            agent.on_end_of_script += on_end_of_script;

            // Only starts the skill script; callers poll is_script_running to learn when it ends.
            agent.Action("skill", target, new object[0]);
        }

        /// <summary>
        /// 最後の一人が決まった場合固定させる
        /// </summary>
        private void CheckLastCharacterLock()
        {
            // Once someone is locked the check does nothing, so the first lone survivor stays
            // locked until End.
            if (locked_last_character_ == null)
            {
                var members = party_.opponent_party.characters;
                Character last = null;
                // Finds the single living opponent: with alive flags [dead, alive, dead] the
                // second member is locked; with [alive, dead, alive] the loop stops at the second
                // living member and nobody is locked; if all are dead, last stays null.
                foreach (var member in members)
                {
                    // 生存しているかチェック
                    if (member.is_alive)
                    {
                        if (last == null)
                        {
                            last = member;
                        }
                        else
                        {
                            // 複数人いるので中断
                            last = null;
                            // A second living member ends the search, since no single survivor can
                            // exist any more.
                            break;
                        }
                    }
                }

                if (last != null)
                {
                    locked_last_character_ = last;
                    locked_last_character_.Lock();
                }
            }
        }

        #endregion

        #region コルーチン

        /// <summary>
        /// メインコルーチン
        /// </summary>
        /// <param name="scene">操作対象 BattleMain の制御クラス</param>
        /// <param name="party">操作対象のパーティー</param>
        /// <param name="characters">スキル発動キャラクター</param>
        /// <returns>コルーチンインターフェース</returns>
        private IEnumerator MainCoroutine(BattleScene scene, Party party, Character[] characters)
        {
            // エフェクト
            scene.PlaySe("battle_caltavanrush_on");

            // スキル前の発動演出
            if (characters.Length >= 2)
            {
                // The table is indexed by the party's linked level; a level outside the table
                // leaves probability at 0.
                var skill_super_cooperation_probability = scene.settings.super_cooperation_probability_;
                var linked_level = party.linked_level;
                var probability = 0;
                if (0 <= linked_level && linked_level < skill_super_cooperation_probability.Length)
                {
                    probability = skill_super_cooperation_probability[linked_level];
                }
                // Compares a roll from scene.random.Range(0, 100) with the percentage: with
                // probability 30, a roll of 12 picks super cooperation and 45 does not. The result
                // is stored on the party.
                party.skill_super_cooperation = (scene.random.Range(0, 100) < probability);
                if (!party.skill_super_cooperation)
                {
                    // 通常演出
                    yield return scene.skill_production.StartSkillCooperationCoroutine(characters, null);
                }
                else
                {
                    // スパ協用発動演出
                    yield return scene.skill_production.StartSkillSuperCooperationCoroutine(characters, null);
                }
            }

            // スキル前の演出
            yield return scene.skill_production.StartPreSkillCoroutine(party);

            // 各キャラクターのスキル発動
            for (var i = 0; i < characters.Length; ++i)
            {
                // スキル発動キャラクター
                var character = characters[i];
                // ターゲットキャラクター
                var target = GetTargetCharacter(scene, character);

                // A character with no target is skipped entirely: it is not marked acted and pays
                // no guts.
                if (target != null)
                {
                    // スキル前の個別演出
                    yield return scene.skill_production.StartPreSkillCharacterCoroutine(character);

                    // スキル発動準備が終了したので、スキル実行状態に移行
                    character.acted = true;
                    // Guts are paid once for each character that actually acts, so three acting
                    // characters with cost 2 take 6 guts.
                    character.party.guts -= character.skill_cost;
                    StartCharacterSkill(scene, character, target);

                    // 全てのスクリプトの終了待ち
                    while (character.is_script_running)
                    {
                        // Waits one frame at a time until the script stops, so the next
                        // character's target is chosen only after this skill has resolved.
                        yield return null;
                    }
                }
            }

            // 追撃の処理
            if (scene.IsBossWave() && scene.pursuit_index < scene.pursuit_data.Length)
            {
                // Runs only on a boss wave while pursuit entries remain; PursuitCoroutine advances
                // pursuit_index, so each entry is used at most once.
                yield return scene.manual_updater.StartCoroutine(PursuitCoroutine(scene, party));
            }

            // スキル後の演出
            yield return scene.skill_production.StartPostSkillCoroutine(party);

            // コルーチン終了
            coroutine_ = null;
        }

        /// <summary>
        /// 追撃コルーチン
        /// </summary>
        /// <param name="scene">操作対象 BattleMain の制御クラス</param>
        /// <param name="party">操作対象のパーティー</param>
        /// <returns>コルーチンインターフェース</returns>
        private IEnumerator PursuitCoroutine(BattleScene scene, Party party)
        {
            // The entry is consumed before anything else happens, so it is used up even when no
            // target is found.
            var pursuit_data = scene.pursuit_data[scene.pursuit_index];
            scene.pursuit_index += 1;

            // メッセージウィンドウのセット
            scene.message_window.SetMessage("「" + pursuit_data.name_ + "」が追撃に応じた!",
                MessageWindow.Align.kCenter);

            // 追撃キャラクター生成
            var character_gameobject = ScriptHelper.InstantiatePrefab(party.character_prefab) as GameObject;
            // The temporary character is built from the party's prefab and set up with the pursuit
            // entry's character data.
            character_gameobject.name = party.character_prefab.name + "(Pursuit)";
            var character = character_gameobject.GetComponent<Character>();
            scene.InitializeCharacter(character, pursuit_data.character_data_, party);
            character.party_position = 0;
            // The party's chain count is capped at 5: a party chain of 8 gives 5, a chain of 3
            // stays 3.
            character.caltavan_chain = Mathf.Min(party.caltavan_chain, 5);

            var character_trans = character.transform;
            var position = new Vector3(0.0f, 100.0f, 0.0f);
            // Rest position is x 0, y 100, with z worked out from y.
            position.z = CharacterVisualObject.CalculatePositionZByY(position.y);
            // The start point adds the rest z a second time; if the computed z is Z, the start is
            // (-300, 400, 2Z) and the rest is (0, 100, Z).
            var first_position = position + new Vector3(-300, 300.0f, position.z);
            var color = Color.white;
            var first_color = color;
            // The entrance starts fully transparent and fades to white.
            first_color.a = 0.0f;

            character.SetShadowActive(false);
            character_trans.localPosition = first_position;
            character.color = first_color;

            // 追撃キャラクターイン
            var timer = scene.manual_updater.StartCoroutine(ManualUpdateCoroutineTimer.New(0.5f,
                (time) =>
                {
                    // Over 0.5 seconds the character slides from the start point to rest and fades
                    // in; at time 0.5 it is halfway and at half alpha.
                    character_trans.localPosition = Vector3.Lerp(first_position, position, time);
                    character.color = Color.Lerp(first_color, color, time);
                }));
            yield return timer;

            // Keeps the message on screen for 2.5 seconds before it is hidden.
            yield return new ManualUpdateCoroutineWait(2.5f);

            // メッセージウィンドウを削除
            scene.message_window.gameObject.SetActive(false);

            // ターゲットキャラクター
            var target = GetTargetCharacter(scene, character);

            if (target != null)
            {
                // scene.pursuit_character is set only while the pursuit skill runs and is cleared
                // once its script stops.
                scene.pursuit_character = character;

                // スキル前の個別演出
                yield return scene.skill_production.StartPreSkillCharacterCoroutine(character);

                // 追撃キャラクターのスキル発動
                StartCharacterSkill(scene, character, target);

                // 全てのスクリプトの終了待ち
                while (character.is_script_running)
                {
                    yield return null;
                }

                scene.pursuit_character = null;
            }

            // 追撃キャラクターアウト
            timer = scene.manual_updater.StartCoroutine(ManualUpdateCoroutineTimer.New(0.5f,
                (time) =>
                {
                    // Reverses the entrance: time 0 is the rest position at full color and time 1
                    // is the start point, transparent.
                    time = 1.0f - time;
                    character_trans.localPosition = Vector3.Lerp(first_position, position, time);
                    character.color = Color.Lerp(first_color, color, time);
                }));
            yield return timer;

            // 追撃キャラクター削除
            GameObject.Destroy(character_gameobject);
        }

        #endregion

        #region メンバ変数

        /// <summary>
        /// 操作対象のパーティー
        /// </summary>
        private Party party_;
        /// <summary>
        /// フロー中に最後の一人として固定したキャラクター
        /// </summary>
        private Character locked_last_character_;
        /// <summary>
        /// 現在のコルーチンインターフェース
        /// </summary>
        private ManualUpdateCoroutine coroutine_;

        #endregion
    }
}

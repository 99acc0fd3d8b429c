/*
 * Plays the battle opening. A start voice comes from a random living player character. A coroutine
 * then shows the start effect and, for a boss wave, a warning fade. It slides in the party
 * information and player information window, then runs the wave display. At its end it either
 * raises STRONGEST_PLAYOFF or finishes, depending on the rule data, and that is where the FSM
 * branches into the playoff states.
 */
using System.Collections;
using UnityEngine;
using HutongGames.PlayMaker;

namespace ellania.Battle.State
{
    /// <summary>
    /// 戦闘ステート：開始
    /// </summary>
    [ActionCategory("BattleMain")]
    public class StartState : FsmStateAction
    {
        //========================================================================================
        // 変数
        //========================================================================================
        public float fade_time_ = 0.5f;

        //========================================================================================
        // 関数
        //========================================================================================
        /// <summary>
        /// ステート開始時の処理
        /// </summary>
        public override void OnEnter()
        {
            BattleScene scene = BattleScene.instance;
            string clip_name = scene.settings.battle_start_voice_;

            AudioClip clip = null;
            {
                Character[] characters = scene.player_party.GetCharacterArray(Party.CharacterIsAlive);
                // With no living player character no voice is picked, and clip stays null so
                // playback is skipped below.
                if (characters.Length > 0)
                {
                    // The voice speaker is drawn from the scene's own random source, the same one
                    // the battle uses for targeting.
                    Character character = characters[scene.random.Range(0, characters.Length)];
                    clip = character.LoadAsset(clip_name, typeof(AudioClip)) as AudioClip;
                }
            }

            if (clip != null)
            {
                GameSystem.instance.audio_system.PlayVoice(clip);
            }

            // OnEnter does not finish the state; the coroutine calls Finish or raises an event
            // once the whole opening has played.
            scene.StartCoroutine(StateCortouine());
        }

        /// <summary>
        /// コルーチン
        /// </summary>
        IEnumerator StateCortouine()
        {
            BattleScene scene = BattleScene.instance;

            // Boss status is read before the one-second delay and used after it.
            bool is_boss_wave = scene.IsBossWave();

            // One second passes before the start effect appears.
            yield return new WaitForSeconds(1f);

            // 「SET」「READY」を表示
            {
                EffectObject battle_start_object = scene.battle_start_object;
                // Components are cached before activation and playback. The loop then polls
                // is_playing every frame and hides the object once it turns false.
                battle_start_object.CacheEffectComponents();
                battle_start_object.gameObject.SetActive(true);
                battle_start_object.Play();

                // 演出終了待ち
                while (battle_start_object.is_playing)
                {
                    yield return null;
                }
                battle_start_object.gameObject.SetActive(false);
            }

            // ボスWAVEの警告表示
            if (is_boss_wave)
            {
                ColorFade warning_object = scene.warning_object;
                warning_object.gameObject.SetActive(true);
                warning_object.Initialize();
                // Alpha starts at 0 so the fade-in begins from fully transparent.
                warning_object.color = new Color(1f, 1f, 1f, 0f);
                warning_object.Fadein(fade_time_);

                // SE
                scene.PlayJingleSe("battle_wave_boss");

                // 待機
                yield return warning_object.Wait();
                // Holds the fully shown warning for one more second before the fade-out starts.
                yield return new WaitForSeconds(1f);

                // フェードアウト
                warning_object.Fadeout(fade_time_);

                // 待機
                yield return warning_object.Wait();
                warning_object.gameObject.SetActive(false);
            }

            // パーティ情報を表示
            Transform party_information = scene.party_information_root;
            party_information.gameObject.SetActive(true);

            Vector3 party_information_position_to = party_information.localPosition;
            // The start point is 800 units below the laid-out position. The 0.5-second OutQuad
            // lerp moves the panel back up and ends exactly at the position the layout gave it.
            Vector3 party_information_position_from = party_information_position_to + new Vector3(0f, -800f, 0f);
            party_information.localPosition = party_information_position_from;

            TimeUpdater party_information_updater = TimeUpdater.AddComponent(party_information.gameObject, 0.5f)
            .TimeFunc(TimeFunc.OutQuad)
            .OnUpdate(
                (float time) =>
                {
                    party_information.localPosition = Vector3.Lerp(party_information_position_from, party_information_position_to, time);
                }
            );

            // プレイヤー情報ウィンドウを表示
            PlayerInformationWindow player_information_window = scene.player_information_window;
            player_information_window.gameObject.SetActive(true);

            Transform player_information_window_transform = player_information_window.transform;
            Vector3 player_information_window_position_to = player_information_window_transform.localPosition;
            // The window drops in from 400 units above its laid-out position. This runs in
            // parallel with the party panel slide.
            Vector3 player_information_window_position_from = player_information_window_position_to + new Vector3(0f, 400f, 0f);
            player_information_window_transform.localPosition = player_information_window_position_from;

            TimeUpdater player_information_window_updater = TimeUpdater.AddComponent(player_information_window_transform.gameObject, 0.5f)
            .TimeFunc(TimeFunc.OutQuad)
            .OnUpdate(
                (float time) =>
                {
                    player_information_window_transform.localPosition = Vector3.Lerp(player_information_window_position_from, player_information_window_position_to, time);
                }
            );

            // Both slides start together. Waiting on each in turn resumes only after both have
            // ended, whichever finishes first.
            yield return player_information_window_updater.Wait();
            yield return party_information_updater.Wait();

            // WAVE表示
            {
                // The wave display coroutine runs to completion before targeting and the final
                // branch.
                yield return scene.StartWaveBlockCoroutine();
            }

            // オート設定情報を保存している場合は、攻撃対象を先読みして、先に矢印を表示しておく
			if( scene.auto_target )
			{
                scene.SetPlayerTargetCharacter(scene.GetDefaultPlayerTargetCharacter());
			}
			
            // 最強は決定戦か
            if (scene.rule_data.strongest_playoff_)
            {
                // 最強は決定戦へ
                Fsm.Event("STRONGEST_PLAYOFF");
            }
            else
            {
                // 終了
                Finish();
            }
        }
    }
}

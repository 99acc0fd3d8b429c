/*
 * A PlayMaker state in which the player picks a character to reserve through the scene's character
 * buffer list. On enter it sets the back key to close the list, moves the currently stored
 * character to the front, subscribes to the list's close events, opens the list and adds a click
 * handler to every valid player character. A click moves the previously stored character back,
 * stores the clicked one and moves it to the front. When closing starts, the click handlers are
 * removed and the back key does nothing; when closing completes, the state finishes, the stored
 * character is moved back, the list is cleared and the back key override is removed.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Battle;

namespace ellania.Battle.State
{
    /// <summary>
    /// [PlayMaker] キャラクター選択の予約状態
    /// </summary>
    [ActionCategory("BattleMain")]
    public class CharacterBufferListState : FsmStateAction
    {
        /// <summary>
        /// [PlayMaker] ステート開始時に実行
        /// </summary>
        public override void OnEnter()
        {
            var scene = BattleScene.instance;

            // The back key closes the list while the state is open; OnClose swaps this for a no-op
            // once closing starts.
            scene.back_key_action_override = OnBackKey;

            var character_buffer_list = scene.character_buffer_list;
            var pre_selected_character = character_buffer_list.character;
            if (pre_selected_character != null)
            {
                // 選択中のキャラクターを前に引き出す
                SetFrontCharacterPosition(pre_selected_character);
            }
            // イベントの登録
            character_buffer_list.on_close += OnClose;
            // Each handler unsubscribes itself when it fires, so each runs once per entry into
            // this state.
            character_buffer_list.on_closed += OnClosed;

            // 表示
            character_buffer_list.Open();

            // キャラクタークリック追加
            SetCharacterClick(scene);
        }

        /// <summary>
        /// 閉じ始めが実施された際のイベント
        /// </summary>
        void OnClose()
        {
            var scene = BattleScene.instance;

            // 終了アニメーションが始まった
            scene.character_buffer_list.on_close -= OnClose;

            // キャラクタークリックを削除
            ResetCharacterClick(scene);

            // 閉じ始めたのでバックキーの機能を無効
            scene.back_key_action_override = OnBackKey_NoAction;
        }

        /// <summary>
        /// 閉じが完了された際のイベント
        /// </summary>
        void OnClosed()
        {
            var scene = BattleScene.instance;

            // イベントの登録解除
            var character_buffer_list = scene.character_buffer_list;
            character_buffer_list.on_closed -= OnClosed;

            // ステート終了
            Finish();

            // 前に引き出していたキャラクターを元の位置に戻す
            var pre_selected_character = character_buffer_list.character;
            if (pre_selected_character != null)
            {
                SetDefaultCharacterPosition(pre_selected_character);
            }

            character_buffer_list.Set(null);

            // バックキーの機能を再有効化
            scene.back_key_action_override = null;
        }

        /// <summary>
        /// キャラクタークリックをセット
        /// </summary>
        /// <param name="scene">操作対象の BattleMain の制御クラス</param>
        void SetCharacterClick(BattleScene scene)
        {
            var characters = scene.player_party.characters;
            // The delegates are kept in an array so ResetCharacterClick can remove the same
            // instances by index.
            character_on_click_ = new System.Action[characters.Length];
            for (int i = 0; i < characters.Length; ++i)
            {
                var character = characters[i];
                // Copying i into a local gives each closure its own index instead of the loop's
                // final value.
                var index = i;
                character_on_click_[i] = () =>
                {
                    OnCharacterClick(index);
                };
                // A delegate is created for every slot, but only valid characters are subscribed.
                if (character.is_valid)
                {
                    character.ui_long_tap.on_click += character_on_click_[i];
                }
            }
        }

        /// <summary>
        /// キャラクタークリックを解除
        /// </summary>
        /// <param name="scene">操作対象の BattleMain の制御クラス</param>
        void ResetCharacterClick(BattleScene scene)
        {
            if (character_on_click_ != null)
            {
                var characters = scene.player_party.characters;
                for (int i = 0; i < characters.Length; ++i)
                {
                    var character = characters[i];
                    if (character.is_valid)
                    {
                        character.ui_long_tap.on_click -= character_on_click_[i];
                    }
                }
                // Clearing the array makes another call do nothing.
                character_on_click_ = null;
            }
        }

        /// <summary>
        /// キャラクターをクリックされたら予約キャラクターを変更する
        /// </summary>
        /// <param name="index">クリックされたキャラクターのインデックス</param>
        void OnCharacterClick(int index)
        {
            var scene = BattleScene.instance;
            var character = scene.player_party.characters[index];
            var character_buffer_list = scene.character_buffer_list;
            // Clicks on invalid characters are ignored with no sound.
            if (character.is_valid)
            {
                // 前回選んでいたキャラクターを元に戻す
                var pre_character = character_buffer_list.character;
                // The previous character is moved back before the new one is moved forward, so
                // only one is in front; clicking the same character again moves it back and then
                // forward again.
                if (pre_character != null)
                {
                    SetDefaultCharacterPosition(pre_character);
                }

                // リストに登録する
                character_buffer_list.Set(character);

                // 選んでいるキャラクターを挙げる
                SetFrontCharacterPosition(character);

                scene.PlaySe("select");
            }
        }

        /// <summary>
        /// キャラクターを前に出す
        /// </summary>
        /// <param name="character">対象キャラクター</param>
        static void SetFrontCharacterPosition(Character character)
        {
            // Moves the character 10 toward negative z and puts it and its children on the UI
            // layer.
            character.this_transform.localPosition = character.this_transform.localPosition + new Vector3(0, 0, -10);
            character.gameObject.layer = LayerMask.NameToLayer("UI");
            ScriptHelper.SetLayerAllChildren(character.this_transform);
        }

        /// <summary>
        /// キャラクターをデフォルトに戻す
        /// </summary>
        /// <param name="character">対象キャラクター</param>
        static void SetDefaultCharacterPosition(Character character)
        {
            // The position is restored by assigning position_2d to itself rather than by reversing
            // the -10 z offset; the layer goes back to Default.
            character.position_2d = character.position_2d;
            character.gameObject.layer = LayerMask.NameToLayer("Default");
            ScriptHelper.SetLayerAllChildren(character.this_transform);
        }

        /// <summary>
        /// バックキーが押されたら終了処理
        /// </summary>
        void OnBackKey()
        {
            var scene = BattleScene.instance;
            scene.character_buffer_list.Close();
            scene.PlaySe("cancel");
        }

        /// <summary>
        /// 何もしない処理
        /// </summary>
        void OnBackKey_NoAction()
        {
        }

        /// <summary>
        /// キャラクタークリック時の関数群
        /// </summary>
        System.Action[] character_on_click_;
    }
}

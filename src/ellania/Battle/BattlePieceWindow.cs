/*
 * Fills the window from a BattlePieceData record, opens its confirmation window and passes the
 * player's answer back to the caller. Open sets the icon, name, level and formatted description.
 * The reset button is greyed out and disabled unless ready is true, and the use button unless
 * ready is true and usage_ is 0. The confirmation window reports to BattlePieceWindowCallback,
 * which forwards the response only when a callback was given.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ellania.Battle
{
    // 戦闘兵法ウィンドウ.
    public class BattlePieceWindow : MonoBehaviour
    {
        // アイコン.
        [SerializeField]
        private tk2dSprite icon_;

        // 名前.
        [SerializeField]
        private TextMesh name_;

        // レベル
        [SerializeField]
        private TextMesh level_;

        // 説明.
        [SerializeField]
        private TextMesh description_;

        // リセットボタン.
        [SerializeField]
        private tk2dUIItem reset_ui_item_;
        [SerializeField]
        private tk2dSprite reset_sprite_;

        // 使用ボタン.
        [SerializeField]
        private tk2dUIItem use_ui_item_;
        [SerializeField]
        private tk2dSprite use_sprite_;

        // 確認ウィンドウ.
        [SerializeField]
        private ConfirmationWindow confirmation_window_;
        public ConfirmationWindow confirmation_window
        {
            get { return confirmation_window_; }
        }

        // コールバック.
        private Action<int> callback_;

        // 使用ボタンのゲッター.
        public tk2dUIItem use_ui_item
        {
            get { return use_ui_item_; }
        }

        // ウィンドウを開く.
        public void Open(BattlePieceData battle_piece_data, bool ready, Action<int> callback)
        {
            // アイコン設定.
            icon_.spriteId = icon_.GetSpriteIdByName("battle_battlepeace_" + battle_piece_data.icon_type_.ToString("D2"));

            // 名前.
            name_.text = battle_piece_data.name_;

            // レベル.
            level_.text = "LV." + battle_piece_data.level_.ToString().PadLeft(2);

            // 説明.
            List<object> args = new List<object>();
            // The description is a format string. {0} takes probability_ and {1} onward take
            // effect_value_ in order, so two effect values fill {1} and {2}.
            args.Add(battle_piece_data.probability_);
            for (int index = 0; index < battle_piece_data.effect_value_.Length; ++index)
            {
                args.Add(battle_piece_data.effect_value_[index]);
            }
            description_.text = string.Format(battle_piece_data.description_, args.ToArray());

            // リセットボタン.
            if (ready == true)
            {
                reset_ui_item_.enabled = true;
                reset_sprite_.color = Color.white;
            }
            else
            {
                reset_ui_item_.enabled = false;
                reset_sprite_.color = Color.gray;
            }

            // 使用ボタン.
            if (ready == true && battle_piece_data.usage_ == 0)
            {
                use_ui_item_.enabled = true;
                use_sprite_.color = Color.white;
            }
            else
            {
                use_ui_item_.enabled = false;
                use_sprite_.color = Color.gray;
            }

            // コールバック.
            callback_ = callback;
            confirmation_window_.Open(BattlePieceWindowCallback);
        }

        // 兵法ウィンドウのコールバック.
        private void BattlePieceWindowCallback(int response)
        {
            if (callback_ != null)
            {
                callback_(response);
            }
        }
    }
}

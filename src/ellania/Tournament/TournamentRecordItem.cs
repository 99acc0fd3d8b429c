/*
 * Scroll-list row that writes one TournamentRecord into its text meshes. It reports a fixed row
 * height of 150 through getHeight.
 */
using UnityEngine;

namespace ellania.Tournament
{
    //-- Class --//

    /// <summary>
    /// トーナメント対戦記録の項目
    /// </summary>
    public class TournamentRecordItem : BaseItem<TournamentRecord>
    {

        //-- Field --//

        // ラウンド名テキスト
        [ SerializeField ] private TextMesh raund_name_text_;

        // 時間テキスト
        [ SerializeField ] private TextMesh time_text_;

        // バトルタイプテキスト
        [ SerializeField ] private TextMesh battle_type_text_;

        // リザルトテキスト
        [ SerializeField ] private TextMesh result_text_;

        // ライバルのプレイヤー名
        [ SerializeField ] private TextMesh rival_name_text_;

        // 記録データクラス
        TournamentRecord data_;


        //-- Method --//

        /// <summary>
        /// 縦幅を取得する
        /// </summary>
        /// <returns>縦幅</returns>
        public override int getHeight()
        {
            return 150;
        }

        /// <summary>
        /// 記録データの登録
        /// </summary>
        /// <param name="in_record_item">記録データ</param>
        public override void setItem( TournamentRecord in_record_item )
        {
            // The record is kept in data_, and every text mesh is rewritten, so reusing the row
            // for another record leaves nothing from the previous one.
            data_ = in_record_item;

            raund_name_text_.text = data_.round_name;
            time_text_.text = data_.time;

            //バトルタイプテキストの登録
            if ( data_.battle_type == 0 )
            {
                // battle_type 0 shows the attack text, and any other value shows the defense text.
                battle_type_text_.text = "攻撃";
            }
            else
            {
                battle_type_text_.text = "防御";
            }

            //リザルト結果の文字列の確定
            string result_kanji = "引き分け";
            // The result text starts as draw and is replaced only for 0 (win) or 1 (lose), so 2
            // and any other value show draw.
            if ( data_.result == 0 )
            {
                result_kanji = "勝ち";
            }

            if ( data_.result == 1 )
            {
                result_kanji = "負け";
            }

            result_text_.text = result_kanji;
            rival_name_text_.text = data_.rival_name;
        }
    }
}

/*
 * Shows a help window whose message and position come from the text_data_ entry that matches
 * current_message_id. It also remembers which message IDs have already been asked about. Callers
 * set current_message_id before calling open. Whether the window counts as open is simply the
 * window GameObject's active flag.
 */
using UnityEngine;
using System.Collections;

namespace ellania.Tournament.Setting
{
    /// <summary>
    /// トーナメントのアプリ説明補助
    /// </summary>
    public class ApuriController : MonoBehaviour {
    	/// <summary>
    	/// テキストデータ
    	/// </summary>
        [System.Serializable]
        private class TextData
        {
        	/// ID
            public string message_id_ = string.Empty;

            /// ウィンドウの位置
            public Vector3 position_ = new Vector3( 0, 94, 0 );
        }

        /// テキストデータ
        [SerializeField]
        private TextData[] text_data_;

        /// アプリ補助ウィンドウ
        [SerializeField]
        private ellania.Tutorial.TutorialWindow apuri_window_;

        ///----///

        /// 現在のメッセージのID
        private string current_message_id_;

        /// 再生済みのメッセージID
        private ArrayList already_list_ = new ArrayList();

        /// <summary>
        /// 現在のメッセージのIDを設定する
        /// </summary>
        public string current_message_id
        {
            set{ current_message_id_ = value; }
        }

        /// <summary>
        /// ウィンドウが開いているかどうかを取得する
        /// </summary>
        /// <returns>ウィンドウが開いているかどうか</returns>
        public bool isOpen()
        {
            return apuri_window_.gameObject.activeSelf;
        }

        /// <summary>
        /// ウィンドウを開く
        /// </summary>
        public void open()
        {
            // current_message_id_ must match some message_id_ in text_data_, because getTextData
            // returns null when nothing matches.
            TextData text_data = getTextData( current_message_id_ );

			apuri_window_.gameObject.SetActive( true );
            apuri_window_.setMessage( text_data.message_id_ );
            apuri_window_.transform.localPosition = text_data.position_;
        }

        /// <summary>
        /// ウィンドウを閉じる
        /// </summary>
        public void close()
        {
			apuri_window_.gameObject.SetActive( false );
        }

        /// <summary>
        /// 既出かどうかを確認する
        /// </summary>
        /// <param name="in_message_id">メッセージのID</param>
        /// <returns>既出かどうか</returns>
        public bool checkAlready( string in_message_id )
        {
            // The check also records the ID. The first call with "A" returns false and adds "A";
            // every later call with "A" returns true.
            bool result = ( already_list_.IndexOf( in_message_id ) >= 0 );

            if( result == false )
            {
                already_list_.Add( in_message_id );
            }

            return result;
        }

        /// <summary>
        /// テキストデータを取得する
        /// </summary>
        /// <param name="in_message_id">メッセージのID</param>
        private TextData getTextData( string in_message_id )
        {
            // This is a linear search, and the first entry with a matching ID wins, so a duplicate
            // ID further down is never used.
            foreach( TextData data in text_data_ )
            {
                if( data.message_id_ == in_message_id )
                {
                    return data;
                }
            }

            return null;
        }
    }
}

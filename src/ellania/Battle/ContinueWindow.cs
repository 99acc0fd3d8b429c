/*
 * Shows the continue prompt on a ConfirmationWindow, with either a continue item or CP as the
 * cost. Open fills the two text meshes from format strings and then opens the confirmation window.
 * When that window finishes closing, the chosen button index goes to the caller together with
 * iap_, which is set when the player holds fewer CP than the cost.
 */
using UnityEngine;
using System;

namespace ellania.Battle
{
    /// <summary>
    ///	ContinueWindow
    /// </summary>
    public class ContinueWindow : MonoBehaviour
    {
        private Action<int, bool> callback_ = null;
        private bool iap_ = false;

        /// <summary>
        ///	ConfirmationWindow
        /// </summary>
        [SerializeField]
        private ConfirmationWindow confirmation_window_ = null;
        public ConfirmationWindow confirmation_window
        {
            get { return confirmation_window_; }
        }
        
        /// <summary>
        ///	開く
        /// </summary>
        public void Open( Action<int, bool> callback )
        {
            var game_data = GameSystem.instance.game_data;
            // Continue items take priority; CP are shown only when the item count is zero or
            // below.
            if ( game_data.continue_item_count_ > 0 )
            {
                // message_string_ receives the cost's name as {0} and the amount used as {1};
                // count_string_ receives the name and the amount held.
                message_text_.text = string.Format( message_string_, continue_item_neme_, use_continue_item_count_ );
                count_text_.text = string.Format( count_string_, continue_item_neme_, game_data.continue_item_count_ );
            }
            else
            {
                var user_data = game_data.user_data;
                int cp_num = user_data.cp_num;
                message_text_.text = string.Format( message_string_, cp_neme_, use_cp_count_ );
                count_text_.text = string.Format( count_string_, cp_neme_, cp_num );
                // Example with use_cp_count_ 5: holding 3 CP sets iap_ true, while holding 5 sets
                // it false.
                iap_ = cp_num < use_cp_count_;
            }
            
            callback_ = callback;
            // Uses the default kClosed timing, so ContinueWindowCallback runs after the close
            // animation ends.
            confirmation_window_.Open( ContinueWindowCallback );
        }
        
        /// <summary>
        ///	ConfirmationWindowのコールバック
        /// </summary>
        private void ContinueWindowCallback( int response  )
        {
            if ( callback_ != null )
            {
                callback_( response, iap_ );
            }
        }

        /// <summary>
        ///	メッセージテキスト
        /// </summary>
        [SerializeField]
        private string message_string_ = string.Empty;
        [SerializeField]
        private TextMesh message_text_ = null;

        /// <summary>
        ///	カウントテキスト
        /// </summary>
        [SerializeField]
        private string count_string_ = string.Empty;
        [SerializeField]
        private TextMesh count_text_ = null;
        
        /// <summary>
        ///	継続アイテム情報
        /// </summary>
        [SerializeField]
        private string continue_item_neme_ = string.Empty;
        [SerializeField]
        private int use_continue_item_count_ = 1;

        /// <summary>
        ///	CP情報
        /// </summary>
        [SerializeField]
        private string cp_neme_ = string.Empty;
        [SerializeField]
        private int use_cp_count_ = 5;
    }
}

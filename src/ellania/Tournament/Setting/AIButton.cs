using UnityEngine;

namespace ellania.Tournament.Setting
{
    /// <summary>
    /// トーナメントのAIボタン
    /// </summary>
    public class AIButton : MonoBehaviour {
    	/// AIアイコン
        [SerializeField]
        private AIIcon icon_;

        /// 名前
        [SerializeField]
        private TextMesh name_;

        /// コライダー
        [SerializeField]
        private BoxCollider2D collider_;

        ///----///

        /// AI
        private int ai_;

        /// 持ち主
        private GameObject owner_;

        ///----///

        /// <summary>
        /// ボタンにAIを設定する
        /// </summary>
        /// <param name="in_ai">AI</param>
        /// <param name="in_name">名前</param>
        public void setAI( int in_ai, string in_name )
        {
            // The icon sprite is chosen from the AI id.
            icon_.setAI( in_ai );
            name_.text = in_name;
            ai_ = in_ai;
        }

        /// <summary>
        /// コライダーの有効を設定する
        /// </summary>
        /// <param name="in_enable">有効かどうか</param>
        public void setColliderEnable( bool in_enable )
        {
            collider_.enabled = in_enable;
        }

        /// <summary>
        /// 持ち主のセッター
        /// </summary>
        public GameObject owner
        {
            set{ owner_ = value; }
        }

        /// <summary>
        /// 押されたときの処理
        /// </summary>
        private void _push()
        {
			// Calls _pushAI on the owner by name, so the owner must be set before the button can
			// be pressed. AIWindow sets it when it creates the button.
			owner_.SendMessage("_pushAI", ai_);
        }
    }
}

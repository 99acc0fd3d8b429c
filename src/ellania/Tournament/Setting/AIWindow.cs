/*
 * Opens a window of AI choice buttons and animates it in and out. The buttons are built from
 * serialized data the first time the window opens. open and close both turn off every button
 * collider and enable the component. Update waits for the TranslationAnimation to end, then either
 * enables the buttons when opening, or hides the window and calls returnAIWindow when closing. A
 * press reaches _pushAI through AIButton's SendMessage, is passed on to the character window
 * group, and closes the window.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Tournament.Setting
{
    /// <summary>
    /// トーナメントのAIウィンドウ
    /// </summary>
    public class AIWindow : MonoBehaviour {

    	/// <summary>
    	/// AIボタンデータ
    	/// </summary>
        [System.Serializable]
        private class AIButtonData
        {
        	/// ID
            public int id_;

            /// 名前
            public string name_ = string.Empty;
        }

        /// ボタンプレハブ
        [SerializeField]
        private GameObject button_prefab_;

        /// ボタンデータ
        [SerializeField]
        private AIButtonData[] button_data_;

        /// ボタンのルート
        [SerializeField]
        private Transform button_root_;

        /// ボタンの間隔
        [SerializeField]
        private float button_space_;

        /// アニメーション
        [SerializeField]
        private TranslationAnimation anim_;

        ///----///

        /// ボタンのリスト
        private List<AIButton> button_list_ = new List<AIButton>();

        /// Close中かどうか
        private bool reverse_;

        ///----///

        /// <summary>
        /// 開く
        /// </summary>
        public void open()
        {
            // Buttons are built only while the list is empty, so a reopened window reuses the
            // first set and ignores later changes to button_data_.
            if( button_list_.Count == 0 )
            {
                for( int i=0; i<button_data_.Length; i++ )
                {
                    createAIButton( i );
                }
            }

            // Colliders stay off until Update sees the open animation end, so no button can be
            // pressed while the window is sliding in.
            setButtonColliderEnable( false );

            gameObject.SetActive( true );
            anim_.play();

            // reverse_ false marks this as an opening run. Enabling the component lets Update poll
            // the animation.
            reverse_ = false;
            enabled = true;
        }

        /// <summary>
        /// 閉じる
        /// </summary>
        public void close()
        {
            setButtonColliderEnable( false );

            anim_.reverse();
            reverse_ = true;
            enabled = true;
        }

        /// <summary>
        /// ボタンコライダーの有効を設定する
        /// </summary>
        /// <param name="in_enable">有効かどうか</param>
        public void setButtonColliderEnable( bool in_enable )
        {
            foreach( AIButton button in button_list_ )
            {
                button.setColliderEnable( in_enable );
            }
        }

        /// <summary>
        /// 更新
        /// </summary>
        private void Update()
        {
            // Update runs only while the component is enabled, and it disables itself once the
            // animation end has been handled, so each open or close is processed once.
            if( anim_.isEnd() == true )
            {
                if( reverse_ == false )
                {
                    setButtonColliderEnable( true );
                }
                else
                {
                    gameObject.SetActive( false );
                    Singleton< SettingMain >.instance.characters_window_group.returnAIWindow();
                }

                enabled = false;
            }
        }

        /// <summary>
        /// AIボタンを生成する
        /// </summary>
        /// <param name="in_index">インデックス</param>
        private void createAIButton( int in_index )
        {
            AIButtonData data = button_data_[ in_index ];
            
            GameObject instance = Instantiate( button_prefab_ ) as GameObject;
            instance.transform.parent = button_root_;
            // Buttons are stacked along y by index. For example, a button_space_ of -60 puts index
            // 2 at y -120.
            instance.transform.localPosition = new Vector3( 0, button_space_ * in_index, 0 );
            instance.SetActive( true );

            AIButton button = instance.GetComponent< AIButton >();
            button.setAI( data.id_, data.name_ );
            // The owner is the target of AIButton._push's SendMessage("_pushAI"), which routes
            // presses to the method below.
            button.owner = gameObject;
            
            button_list_.Add( button );
        }

        /// <summary>
        /// AIを押されたときの処理
        /// </summary>
        /// <param name="in_ai">AI</param>
        private void _pushAI( int in_ai )
        {
			// The choice is forwarded before close starts, so the group gets it while this window
			// is still animating out.
			Singleton< SettingMain >.instance.characters_window_group.gameObject.SendMessage("_pushAI", in_ai );
            close();
        }
    }
}

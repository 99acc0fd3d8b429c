/*
 * Top page of the battle menu. It sends the item and settings buttons to their pages, closes the
 * menu on back, and offers a retire button confirmed through a popup window. SetPageActive
 * connects or disconnects all button handlers as the page is shown or hidden, and hiding also
 * closes the retire window. SetRetireEnabled turns the retire button on or off and greys it out;
 * the retire choice itself is acted on when the confirmation window reports the pressed button.
 */
using UnityEngine;

namespace ellania.Battle
{
    /// <summary>
    ///	MainMenu
    /// </summary>
    public class MainMenu : MenuPage
    {
        /// <summary>
        ///	撤退を使用するかどうかを設定する
        /// </summary>
        public void SetRetireEnabled( bool enabled )
        {
            retire_enabled_ = enabled;
            // Changes the button immediately; the flag is also checked the next time the page is
            // shown to decide whether the retire handler is added.
            retire_button_.enabled = retire_enabled_;
            // Gray marks the disabled state; the tk2dSprite is read from the retire button's own
            // object.
            retire_button_.GetComponent<tk2dSprite>().color = retire_enabled_ ? Color.white : Color.gray;
        }
        
        /// <summary>
        ///	アイテムボタン
        /// </summary>
        [SerializeField]
        private tk2dUIItem item_button_ = null;
        
        /// <summary>
        ///	設定ボタン
        /// </summary>
        [SerializeField]
        private tk2dUIItem setting_button_ = null;

        /// <summary>
        ///	撤退ボタン
        /// </summary>
        [SerializeField]
        private tk2dUIItem retire_button_ = null;
        [SerializeField]
        private ConfirmationWindow retire_window_ = null;
        private bool retire_enabled_ = true;
        
        /// <summary>
        ///	ページの表示/非表示を切り替える
        /// </summary>
        public override void SetPageActive ( bool active )
        {
            if ( active )
            {
                menu.back_button.OnClick += OnClickBackButton;
                menu.back_button.enabled = true;
                item_button_.OnClick += OnClickItemButton;
                item_button_.enabled = true;
                setting_button_.OnClick += OnClickSettingButton;
                setting_button_.enabled = true;
                // When retire is disabled its handler is not added, and removing a handler that
                // was never subscribed leaves the delegate unchanged.
                if ( retire_enabled_ )
                {
                    retire_button_.OnClick += OnRetireSettingButton;
                    retire_button_.enabled = true;
                }
            }
            else
            {
                menu.back_button.OnClick -= OnClickBackButton;
                menu.back_button.enabled = false;
                item_button_.OnClick -= OnClickItemButton;
                item_button_.enabled = false;
                setting_button_.OnClick -= OnClickSettingButton;
                setting_button_.enabled = false;
                retire_button_.OnClick -= OnRetireSettingButton;
                retire_button_.enabled = false;
                // Closing the confirmation window here keeps a retire prompt from staying up after
                // the page is left.
                retire_window_.Close();
            }
        }
        
        /// <summary>
        ///	アンドロイド戻るボタン押下時
        /// </summary>
        public override void OnAndroidBackKey()
        {
            BattleScene.instance.PlaySe ( "cancel" );
            Back();
        }
        
        /// <summary>
        ///	戻るボタンがクリックされたときの挙動
        /// </summary>
        private void OnClickBackButton()
        {
            BattleScene.instance.PlaySe ( "cancel" );
            Back();
        }

        /// <summary>
        ///	アイテムボタンがクリックされたときのの挙動
        /// </summary>
        private void OnClickItemButton()
        {
            menu.SwapPage( menu.item_menu, true );
            BattleScene.instance.PlaySe ( "select" );
        }
        
        /// <summary>
        ///	設定ボタンがクリックされたときのの挙動
        /// </summary>
        private void OnClickSettingButton()
        {
            menu.SwapPage( menu.setting_menu, true );
            BattleScene.instance.PlaySe ( "select" );
        }
        
        /// <summary>
        ///	撤退ボタンがクリックされたときの挙動
        /// </summary>
        private void OnRetireSettingButton()
        {
            // kClicked timing makes RetireWindowCallback run at the button press rather than after
            // the window's close animation.
            retire_window_.Open( RetireWindowCallback, ConfirmationWindow.CallbackTiming.kClicked );
            BattleScene.instance.PlaySe ( "select" );
        }
        
        /// <summary>
        ///	ConfirmationWindowのコールバック
        /// </summary>
        private void RetireWindowCallback( int response )
        {
            var scene = BattleScene.instance;
            // The response is the index of the pressed button in the window's button array; index
            // 1 retires, and any other index cancels.
            if ( response == 1 )
            {
                scene.PlaySe ( "select" );
                scene.Retire();
            }
            else
            {
                scene.PlaySe ( "cancel" );
            }
        }
        
        /// <summary>
        ///	戻る
        /// </summary>
        private void Back()
        {
            // On this page, back closes the whole menu.
            menu.Close();
        }
    }
}

/*
 * Battle menu page that lays out dropped-item icons in a grid and returns to the main menu on
 * back. AddItemIcon places each new icon at the next grid cell under icon_root_, filling
 * icon_horizontal_count_ cells per row before starting a new row. SetPageActive connects the
 * shared back button only while this page is shown.
 */
using UnityEngine;

namespace ellania.Battle
{
    /// <summary>
    ///	ItemMenu
    /// </summary>
    public class ItemMenu : MenuPage
    {
        /// <summary>
        ///	BattleScene
        /// </summary>
        [SerializeField]
        private BattleScene scene_ = null;

        /// <summary>
        /// アイコン表示位置・準備
        /// </summary>
        [SerializeField]
        private Transform icon_root_ = null;
        [SerializeField]
        private Vector2 icon_offset_ = Vector2.zero;
        [SerializeField]
        private int icon_horizontal_count_ = 5;
        /// <summary>
        /// Local position for the next icon; x and y advance by icon_offset_.
        /// </summary>
        private Vector2 next_icon_position_ = Vector2.zero;
        private int current_horizontal_icon_count_ = 0;
        
        /// <summary>
        /// アイコンの追加(Spriteの作成と、アイテムの配置)
        /// </summary>
        public void AddItemIcon( int type )
        {
            tk2dSprite sprite = scene_.CreateDropItemSprite( type );
            if( sprite != null )
            {
                 GameObject icon = sprite.gameObject;
                 // Puts the icon on this menu's layer so it is drawn with the rest of the page.
                 icon.layer = this.gameObject.layer;
                 
                 Transform trans = icon.transform;
                 trans.parent = icon_root_;
                 trans.localPosition = next_icon_position_;
             }
             
             // The slot is used up even when no sprite was created, so a null sprite leaves a gap
             // in the grid.
             ++ current_horizontal_icon_count_;
             if( current_horizontal_icon_count_ < icon_horizontal_count_ )
             {
                 // Example with 5 per row: icons 1 to 4 each step x by icon_offset_.x; after the
                 // 5th, x resets to 0 and y moves by icon_offset_.y.
                 next_icon_position_.x += icon_offset_.x;
             }
             else
             {
                 current_horizontal_icon_count_ = 0;
                 next_icon_position_.x = 0.0f;
                 next_icon_position_.y += icon_offset_.y;
             }
        }

        /// <summary>
        ///	ページの表示/非表示を切り替える
        /// </summary>
        public override void SetPageActive ( bool active )
        {
            if ( active )
            {
                // Pairs with the removal below so handlers do not pile up on the shared back
                // button across page switches.
                menu.back_button.OnClick += OnClickBackButton;
                menu.back_button.enabled = true;
            }
            else
            {
                menu.back_button.OnClick -= OnClickBackButton;
                menu.back_button.enabled = false;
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
        ///	戻る
        /// </summary>
        private void Back()
        {
            menu.SwapPage ( menu.main_menu, false );
        }
    }
}

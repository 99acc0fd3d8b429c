/*
 * Fills a gauge of animated sprites up to a rate between 0 and 1 by clipping them against a
 * vertical band. Initalize gives every descendant renderer the overlay material, collects the
 * descendant LoopLocalPositionAnimation and tk2dClippedSprite components, and starts the
 * animations. SetRate sets the fill, and each Update steps the loop animations and then recomputes
 * the clipping. The band runs from this transform's world y up to rate times height_; sprites
 * outside it are hidden and the rest are clipped to it. Update reads the arrays Initalize builds,
 * so Initalize has to run first.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Battle
{
    /// <summary>
    ///	GutsGaugeAnimation
    /// </summary>
    public class GutsGaugeAnimation : MonoBehaviour
    {
        /// <summary>
        ///	ルート
        /// </summary>
        [SerializeField]
        private Transform objects_transform_ = null;
        
        /// <summary>
        ///	アニメーションのマテリアル
        /// </summary>
        [SerializeField]
        private Material overlay_material_ = null;
        
        /// <summary>
        ///	高さ
        /// </summary>
        [SerializeField]
        private float height_ = 0.0f;
        
        /// <summary>
        ///	初期化
        /// </summary>
        public void Initalize()
        {
            // Guard so repeated calls neither reassign materials nor rebuild the arrays.
            if ( initalize_ )
            {
                return;
            }
            initalize_ = true;
            
            SetChildrenMaterial ( objects_transform_, overlay_material_ );

            List<LoopLocalPositionAnimation> animations = new List<LoopLocalPositionAnimation>();
            // Only descendants are searched, not objects_transform_ itself, in depth-first order.
            EnumerateComponent<LoopLocalPositionAnimation>( objects_transform_, animations );
            animations_ = animations.ToArray ();
            for ( int i = 0; i < animations_.Length; ++i )
            {
                // LoopLocalPositionAnimation.Initialize returns early once it has run, so the call
                // from its own Start does nothing afterwards.
                animations_[i].Initialize();
            }

            List<tk2dClippedSprite> clipped_sprites = new List<tk2dClippedSprite>();
            EnumerateComponent<tk2dClippedSprite>( objects_transform_, clipped_sprites );
            clipped_sprites_ = clipped_sprites.ToArray();
            // Parallel to clipped_sprites_, caching each sprite's transform for the per-frame
            // loop.
            clipped_sprite_transforms_ = new Transform[clipped_sprites_.Length];
            for ( int i = 0; i < clipped_sprites_.Length; ++i )
            {
                clipped_sprite_transforms_[i] = clipped_sprites_[i].transform;
            }
        }
        
        /// <summary>
        ///	レートを指定する
        /// </summary>
        public void SetRate( float rate )
        {
            rate_ = Mathf.Clamp01( rate );
            // A rate of 0 deactivates the whole sprite root, and CheckClippedSprites then returns
            // early.
            objects_transform_.gameObject.SetActive( rate_ > 0.0f );
            CheckClippedSprites();
        }
        
        /// <summary>
        ///	指定されたトランスフォームの全ての子供のレンダラーにマテリアルを設定する
        /// </summary>
        private void SetChildrenMaterial( Transform trans, Material material )
        {
            // Recursion reaches every level below trans; objects without a renderer are skipped,
            // but their children are still visited.
            foreach ( Transform child in trans )
            {
                Renderer renderer = child.renderer;
                if ( renderer != null )
                {
                    renderer.material = material;
                }
                SetChildrenMaterial ( child, material );
            }
        }
        
        /// <summary>
        ///	指定されたトランスフォームの全ての子供でコンポーネントを検索します
        /// </summary>
        private void EnumerateComponent<T>( Transform trans, List<T> list ) where T : UnityEngine.Component
        {
            foreach ( Transform child in trans )
            {
                T component = child.GetComponent<T>();
                if ( component != null )
                {
                    list.Add ( component );
                }
                EnumerateComponent <T> ( child, list );
            }
        }
        
        /// <summary>
        ///	tk2dクリップスプライトを待遇する
        /// </summary>
        private void CheckClippedSprites()
        {
            // ゼロなら何もしません
            if ( rate_ <= 0.0f )
            {
                return;
            }
            
            // ワールド座標系での各座標
            float bottom_y = base.transform.position.y;
            // Example: height_ 10 and rate 0.4 give a visible band 4 units tall above the base.
            float top_y = bottom_y + rate_ * height_;
            
            // 全スプライトを調べる
            for ( int i = 0; i < clipped_sprites_.Length; ++i )
            {
                // スプライト
                var sprite = clipped_sprites_[i];
                
                // ワールド座標
                float sprite_y = clipped_sprite_transforms_[i].position.y;
                
                // ローカルバウンド
                // tk2dUIItemも含めていたらローカル座標をあてにできなくなった。
                var bounds = sprite.GetBounds();
                // The sprite's local bounds are offset by its world y to give its world bottom and
                // top edges.
                float center_y = bounds.center.y;
                float height = bounds.size.y;
                
                // ワールド座標バウンド
                float world_bottom_y = sprite_y + center_y - height * 0.5f;
                float world_top_y = world_bottom_y + height;
                
                // 自分の範囲内にいたら表示
                if ( world_bottom_y <= top_y && world_top_y >= bottom_y )
                {
                    // Any overlap with the band, even a partial one, keeps the sprite active.
                    sprite.gameObject.SetActive( true );
                    
                    // クリッピングする値を決める
                    float clip_from_y = world_bottom_y;
                    // The clip range is the part of the sprite inside the band, in the sprite's
                    // own 0 to 1 units. Example: a sprite from y 2 to 6 and a band from 0 to 4
                    // clip to 2..4, so ClipRect gets y 0 and height 0.5.
                    if ( clip_from_y < bottom_y )
                    {
                        clip_from_y = bottom_y;
                    }
                    float clip_to_y = world_top_y;
                    if ( clip_to_y > top_y )
                    {
                        clip_to_y = top_y;
                    }
                    
                    // クリッピング
                    sprite.ClipRect = new Rect( 0.0f, ( clip_from_y - world_bottom_y ) / height, 1.0f, ( clip_to_y - clip_from_y ) / height );
                }
                else
                {
                    // 表示しない
                    sprite.gameObject.SetActive( false );
                }
            }
        }
        
        /// <summary>
        ///	更新
        /// </summary>
        private void Update()
        {
            float delta_time = Time.deltaTime;
            
            for ( int i = 0; i < animations_.Length; ++i )
            {
                // Every collected loop animation moves first, so the re-clipping below uses the
                // sprites' new positions.
                animations_[i].UpdateAnimation( delta_time );
            }
            CheckClippedSprites();
        }
        
        // 初期化済みフラグ
        private bool initalize_ = false;

        // レート
        private float rate_ = 0.0f;
        
        // ループアニメーション
        private LoopLocalPositionAnimation[] animations_ = null;
        
        // tk2Dクリップドスプライト
        private tk2dClippedSprite[] clipped_sprites_ = null;
        /// <summary>
        /// Index-matched with clipped_sprites_.
        /// </summary>
        private Transform[] clipped_sprite_transforms_ = null;
    }
}

/*
 * Draws fading copies ("afterimages") of a source tk2dSprite using a fixed ring of count_ child
 * sprites. At each interval the next slot in the ring copies the source's frame, position and
 * world scale, starts at color_from_ and fades to color_to_ over fade_time_, and is then hidden. A
 * fade timer of -1 marks an unused slot. The component can be set up from serialized fields, in
 * which case Start builds the ring, or created with Create and configured with the public
 * Initialize. Without a source sprite it disables itself.
 */
using UnityEngine;

namespace ellania.Battle
{
    /// <summary>
    /// 元とする Sprite の情報で、残像機能を提供する
    /// </summary>
    public class SpriteAfterimage : MonoBehaviour
    {
        /// <summary>
        /// The serialized defaults also apply to instances made with Create until the public
        /// Initialize replaces them.
        /// </summary>
        [SerializeField]
        private tk2dSprite original_sprite_;
        [SerializeField]
        private int count_ = 10;
        [SerializeField]
        private float interval_ = 0.05f;
        [SerializeField]
        private Color color_from_ = new Color(1, 1, 1, 1);
        [SerializeField]
        private Color color_to_ = new Color(1, 1, 1, 0);
        [SerializeField]
        private float fade_time_ = 0.5f;

        /// <summary>
        /// パラメーターを指定する
        /// </summary>
        /// <param name="original_sprite">元とする Sprite</param>
        /// <param name="count">残像の数</param>
        /// <param name="interval">残像生成の時間</param>
        /// <param name="color_from">表示時の色</param>
        /// <param name="color_to">消えるときの色</param>
        /// <param name="fade_time">消えるまでの時間</param>
        public void Initialize(tk2dSprite original_sprite, int count, float interval, Color color_from, Color color_to, float fade_time)
        {
            // Replaces every setting and rebuilds the slot arrays at the new count_ through the
            // private Initialize.
            this.original_sprite_ = original_sprite;
            this.count_ = count;
            this.interval_ = interval;
            this.color_from_ = color_from;
            this.color_to_ = color_to;
            this.fade_time_ = fade_time;
            Initialize();
        }

        /// <summary>
        /// 生成する
        /// </summary>
        /// <returns>残像インスタンス</returns>
        public static SpriteAfterimage Create()
        {
            // The new object has no source sprite; a caller has to pass one to Initialize before
            // Update can draw anything.
            var gameobject = new GameObject("SpriteAfterimage");

            gameobject.transform.localPosition = Vector3.zero;

            var component = gameobject.AddComponent<SpriteAfterimage>();

            return component;
        }

        void Start()
        {
            if (original_sprite_ != null)
            {
                Initialize();
            }
            else
            {
                // Disabling keeps Update from touching slot arrays that were never built; the
                // private Initialize enables the component again.
                enabled = false;
            }
        }

        void Update()
        {
            for (int i = 0; i < count_; i++)
            {
                // Only slots with a timer of 0 or more are fading. With fade_time_ 0.5 and a timer
                // of 0.25, the color is halfway between color_from_ and color_to_; at 0.5 or later
                // the slot is hidden and marked idle with -1.
                if (fade_timer_[i] >= 0)
                {
                    fade_timer_[i] += Time.deltaTime;
                    if (fade_timer_[i] < fade_time_)
                    {
                        sprites_[i].color = Color.Lerp(color_from_, color_to_, fade_timer_[i] / fade_time_);
                    }
                    else
                    {
                        sprites_[i].gameObject.SetActive(false);
                        fade_timer_[i] = -1.0f;
                    }
                }
            }

            // At most one afterimage is spawned per frame: with interval 0.05 and an accumulated
            // 0.12, one is spawned and 0.07 carries over to the next frame.
            interval_timer_ += Time.deltaTime;
            if (interval_timer_ >= interval_)
            {
                // Subtracting instead of zeroing keeps the leftover time, so the spawn rate does
                // not drift with the frame length.
                interval_timer_ -= interval_;

                // The slot is reused whatever its state, so once all count_ slots are in use the
                // oldest afterimage is restarted.
                var sprite = sprites_[sprite_index_];
                sprite.SetSprite(original_sprite_.Collection, original_sprite_.spriteId);
                sprite.color = color_from_;

                var transform = sprite.transform;
                var original_transform = original_sprite_.transform;
                // The copy takes the source's world position, moved 0.1 along z so it does not
                // share the source's depth.
                transform.position = original_transform.position + new Vector3(0, 0, 0.1f);
                // The source's world scale is written as local scale under this object, so the
                // sizes match only while this object's own transform is not scaled.
                transform.localScale = original_transform.lossyScale;
                sprite.gameObject.SetActive(true);
                fade_timer_[sprite_index_] = 0.0f;

                sprite_index_++;
                if (sprite_index_ >= count_)
                {
                    // Wraps the ring index: with count_ 10, slot 9 is followed by slot 0.
                    sprite_index_ = 0;
                }
            }
        }

        #region privateメソッド

        /// <summary>
        /// 初期化
        /// </summary>
        private void Initialize()
        {
            var transform = this.transform;

            // Arrays and children are sized by count_ when this runs; changing count_ later needs
            // a rebuild.
            sprites_ = new tk2dSprite[count_];
            fade_timer_ = new float[count_];
            for (int i = 0; i < count_; i++)
            {
                var gameobject = new GameObject("Sprite");
                gameobject.transform.parent = transform;
                // Each slot starts with the source's current frame and is hidden with timer -1
                // until Update uses it.
                var tk2d_sprite = tk2dSprite.AddComponent(gameobject, original_sprite_.Collection, original_sprite_.spriteId);
                sprites_[i] = tk2d_sprite;
                fade_timer_[i] = -1.0f;

                gameobject.SetActive(false);
            }

            enabled = true;
        }

        #endregion

        #region メンバ変数

        /// <summary>
        /// 生成した残像 Sprite
        /// </summary>
        private tk2dSprite[] sprites_;
        /// <summary>
        /// 残像フェード用時間
        /// </summary>
        private float[] fade_timer_;
        /// <summary>
        /// 次に作られる残像インデックス
        /// </summary>
        private int sprite_index_;
        /// <summary>
        /// 生成間隔タイマー
        /// </summary>
        private float interval_timer_;

        #endregion // メンバ変数
    }
}

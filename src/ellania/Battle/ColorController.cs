/*
 * Recolours every TextMesh and tk2dBaseSprite on this object and all of its descendants. It can
 * set one colour through the color property or map each target's current colour through a
 * function. After CacheControlTargets, the targets are gathered once into arrays and later calls
 * loop over them. Without a cache, or after ClearCache, each call walks the transform hierarchy
 * again. Objects added below this one after caching are not reached until CacheControlTargets runs
 * again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ellania.Battle
{
    // 色コントローラ.
    public class ColorController : MonoBehaviour
    {
        // 色.
        private Color color_ = Color.white;

        // キャッシュフラグ.
        private bool cahced_ = false;

        // テキスト配列.
        private TextMesh[] texts_;

        // スプライト配列.
        private tk2dBaseSprite[] sprites_;

        // 色.
        public Color color
        {
            // Returns the last colour set through this property, not a colour read back from the
            // targets; SetColor with a function does not update it.
            get { return color_; }
            set { SetColor(value); }
        }

        // 制御ターゲットのキャッシュ.
        public void CacheControlTargets()
        {
            cahced_ = true;
            List<TextMesh> text_list = new List<TextMesh>();
            List<tk2dBaseSprite> sprite_list = new List<tk2dBaseSprite>();
            // The search is depth-first from this transform, so the arrays hold this object's
            // components first and then each child subtree in child order.
            GetControlTargets(transform, text_list, sprite_list);
            texts_ = text_list.ToArray();
            sprites_ = sprite_list.ToArray();
        }

        // キャッシュのクリア.
        public void ClearCache()
        {
            cahced_ = false;
            texts_ = null;
            sprites_ = null;
        }

        // 色のセット.
        public void SetColor(Func<Color, Color> func)
        {
            // キャッシュありの場合.
            if (cahced_)
            {
                for (int index = 0; index < texts_.Length; ++index)
                {
                    TextMesh text = texts_[index];
                    // The function receives each target's own current colour, so targets keep
                    // their differences. For example, a function that halves alpha turns 1 and 0.6
                    // into 0.5 and 0.3.
                    text.color = func(text.color);
                }
                for (int index = 0; index < sprites_.Length; ++index)
                {
                    tk2dBaseSprite sprite = sprites_[index];
                    sprite.color = func(sprite.color);
                }
            }
            // キャッシュなしの場合.
            else
            {
                SetColorTargets(transform, func);
            }
        }

        // 制御ターゲットを取得する.
        private static void GetControlTargets(Transform trans, List<TextMesh> text_list, List<tk2dBaseSprite> sprite_list)
        {
            // テキストの処理.
            TextMesh text = trans.GetComponent<TextMesh>();
            if (text != null)
            {
                text_list.Add(text);
            }
            // スプライトの処理.
            tk2dBaseSprite sprite = trans.GetComponent<tk2dBaseSprite>();
            if (sprite != null)
            {
                sprite_list.Add(sprite);
            }
            // 子以下の検索.
            foreach(Transform child in trans)
            {
                GetControlTargets(child, text_list, sprite_list);
            }
        }

        // 色のセット.
        private void SetColor(Color color)
        {
            color_ = color;
            // キャッシュありの場合.
            if (cahced_)
            {
                for (int index = 0; index < texts_.Length; ++index)
                {
                    texts_[index].color = color_;
                }
                for (int index = 0; index < sprites_.Length; ++index)
                {
                    sprites_[index].color = color_;
                }
            }
            // キャッシュなしの場合.
            else
            {
                SetColorTargets(transform, color_);
            }
        }

        // 色をセットする.
        private static void SetColorTargets(Transform trans, Color color)
        {
            // テキストの処理.
            TextMesh text = trans.GetComponent<TextMesh>();
            // An object carrying both a TextMesh and a sprite gets both recoloured.
            if (text != null)
            {
                text.color = color;
            }
            // スプライトの処理.
            tk2dBaseSprite sprite = trans.GetComponent<tk2dBaseSprite>();
            if (sprite != null)
            {
                sprite.color = color;
            }
            // 子以下の検索.
            foreach (Transform child in trans)
            {
                SetColorTargets(child, color);
            }
        }

        // 色をセットする.
        private static void SetColorTargets(Transform trans, Func<Color, Color> func)
        {
            // テキストの処理.
            TextMesh text = trans.GetComponent<TextMesh>();
            if (text != null)
            {
                text.color = func(text.color);
            }
            // スプライトの処理.
            tk2dBaseSprite sprite = trans.GetComponent<tk2dBaseSprite>();
            if (sprite != null)
            {
                sprite.color = func(sprite.color);
            }
            // 子以下の検索.
            foreach (Transform child in trans)
            {
                SetColorTargets(child, func);
            }
        }
    }
}

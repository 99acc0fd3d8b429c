/*
 * A tooltip whose text is set through tips_message. Awake disables the component so Update does
 * not run. end() plays each end animation and re-enables the component, after which Update checks
 * every frame and destroys the GameObject once every animation reports isEnd.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania
{
    /// <summary>
    /// ツールチップを出す際に必要な機能
    /// </summary>
    public class TipsObject : MonoBehaviour
    {
        /// <summary>
        /// プロパティ
        /// テキストの設定
        /// </summary>
        public string tips_message
        {
            set
            {
                // text_ must be assigned in the inspector before the message is set.
                text_.text = value;
            }
        }

        /// <summary>
        /// アニメーションを終了
        /// </summary>
        public void end()
        {
            foreach (var animation in end_animation_list_)
            {
                animation.play();
            }
            enabled = true;
        }

        // [Life Cycle]
        void Awake()
        {
            // Without this, Update would run right away and could destroy the tooltip before end()
            // is called, for example when the list is empty.
            enabled = false;
        }

        /// <summary>
        /// [Life Cycle]
        /// </summary>
        void Update()
        {
            var is_destroy = true;

            // アニメーションが全て終了するなら終了。
            foreach (var animation in end_animation_list_)
            {
                // Any unfinished animation keeps the object alive for another frame; with an empty
                // list the object is destroyed on the first Update after end().
                if (!animation.isEnd())
                {
                    is_destroy = false;
                }
            }

            // アニメーションが終了したなら破棄
            if (is_destroy)
            {
                Destroy(gameObject);
            }
        }

        // -------- valuable-Object -------- //

        /// <summary>
        /// テキストメッシュ
        /// </summary>
        [SerializeField]
        TextMesh text_;

        /// <summary>
        /// 終了時のアニメーションのリスト
        /// </summary>
        [SerializeField]
        List<BaseAnimation> end_animation_list_;
    }
}

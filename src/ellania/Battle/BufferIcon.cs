/*
 * Shows one character buffer as an icon plus a number derived from its turn count, or hides itself
 * when given null.
 */
using UnityEngine;

namespace ellania.Battle
{
    // バフアイコン.
    public class BufferIcon : MonoBehaviour
    {
        // アイコンスプライト.
        [SerializeField]
        private tk2dSprite sprite_;

        // 数字.
        [SerializeField]
        private SpriteNumberLite number_;

        // バフ時の数字の色.
        [SerializeField]
        private Color buffer_number_color_ = new Color(1f, 0.5176471f, 0f);

        // デバフ時の数字の色.
        [SerializeField]
        private Color debuffer_number_color_ = new Color(0f, 0.89411765f, 1f);

        /// <summary>
        /// The icon is hidden when icon_name is null or empty, and the number is hidden unless turn
        /// is above 0.
        /// </summary>
        public void Set(CharacterBuffer buffer)
        {
            if (buffer != null)
            {
                gameObject.SetActive(true);
                // アイコン.
                if (!string.IsNullOrEmpty(buffer.icon_name))
                {
                    sprite_.spriteId = sprite_.GetSpriteIdByName(buffer.icon_name);
                    sprite_.gameObject.SetActive(true);
                }
                else
                {
                    sprite_.gameObject.SetActive(false);
                }
                // 数字.
                if (buffer.turn > 0)
                {
                    number_.gameObject.SetActive(true);
                    // Integer division halves the turn count, rounding up: turn 1 shows 1, turn 3
                    // shows 2 and turn 4 shows 2.
                    number_.number = (buffer.turn + 1) / 2;
                    // Side 0 takes the buff colour; any other side value takes the debuff colour.
                    number_.color = (buffer.side == 0) ? buffer_number_color_ : debuffer_number_color_;
                }
                else
                {
                    number_.gameObject.SetActive(false);
                }
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}

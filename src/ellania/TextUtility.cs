/*
 * Helpers for Unity TextMesh: one wraps a string to a width by measuring rendered bounds, and one
 * estimates line height from the mesh's size settings.
 */
using System;
using UnityEngine;

namespace ellania
{
    /// <summary>
    /// テキストに関しての補助をするクラス
    /// </summary>
    public class TextUtility
    {
        /// <summary>
        /// ボックスの大きさに合わせて文字を改行させることが出来るようにしたもの
        /// </summary>
        /// <param name="in_text_mesh">テキストメッシュ</param>
        /// <param name="in_text">改行させる文字列</param>
        /// <param name="in_box_width">ボックスの大きさ</param>
        public static void setBoxText(TextMesh in_text_mesh, string in_text, float in_box_width)
        {
            string displayChars = System.String.Empty;
            // The text is built one character at a time, and each candidate is written into the
            // mesh so its rendered width can be measured; this means one mesh rebuild per
            // character, and lines can break inside words.
            for (int i = 0; i < in_text.Length; i++) {
                string newChar = in_text.Substring(i, 1);
                string newStr = displayChars + newChar;
                in_text_mesh.text = newStr;
                // Bounds cover all lines, so this is the widest line's width in world units. If
                // even the first character is too wide, the result starts with a newline.
                if (in_text_mesh.renderer.bounds.size.x > in_box_width) {
                    displayChars = displayChars + "\n" + newChar;
                } else {
                    displayChars = newStr;
                }
            }
            in_text_mesh.text = displayChars;

            return;
        }

        /// <summary>
        /// テキストメッシュの行の高さを求める
        /// http://forum.unity3d.com/threads/how-can-i-find-a-textmeshes-height.105231/
        /// </summary>
        /// <returns>ラインの高さ</returns>
        /// <param name="in_text_mesh">テキストメッシュ</param>
        public static float getTextLineHeight(TextMesh in_text_mesh)
        {
            // Example: characterSize 1, fontSize 20 and lineSpacing 1 give (1 * 20 * 1) / 10 = 2
            // world units per line.
            return (in_text_mesh.characterSize * in_text_mesh.fontSize * in_text_mesh.lineSpacing) / 10f;
        }

    }
}

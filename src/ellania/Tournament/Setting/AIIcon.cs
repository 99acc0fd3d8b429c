/*
 * Fetches the tk2dSprite from main_object_ on first use and caches it. It then shows the sprite
 * named by appending the AI number, so AI 2 gives "strongest_icon_AI02".
 */
using UnityEngine;

namespace ellania.Tournament.Setting
{
    /// <summary>
    /// トーナメントのAIアイコン
    /// </summary>
    public class AIIcon : BaseIcon {
        /// <summary>
        /// AIを設定する
        /// </summary>
        /// <param name="in_ai">AI</param>
        public void setAI( int in_ai )
        {
            if( main_ == null )
            {
                main_ = main_object_.GetComponent< tk2dSprite >();
            }

			main_.SetSprite( "strongest_icon_AI0" + in_ai );
        }
    }
}

/*
 * A button for one drama entry. setEnable sets a lasting enabled flag and turns the sprite and
 * text white or gray. setEnableCollider switches only the collider, and it cannot enable a button
 * that setEnable turned off. A press plays a sound and asks CharacterInfoMain to go to the drama
 * at button_id_.
 */
using UnityEngine;

namespace ellania.CharacterInfo
{
    public class CharacterInfoDramaButton : MonoBehaviour
    {
        [SerializeField] TextMesh text_;
        [SerializeField] GameObject object_;
        [SerializeField] int button_id_;

        tk2dSprite sprite_;
        bool is_enable_ = true;

        void Awake()
        {
            // The sprite is taken from object_, the same object whose collider is toggled.
            sprite_ = object_.GetComponent<tk2dSprite>();
        }

        public tk2dSprite sprite
        {
            get
            {
                return sprite_;
            }
        }

        public void setText(string text)
        {
            text_.text = text;
        }

        public void setEnable(bool enabled)
        {
            is_enable_ = enabled;
            object_.GetComponent<BoxCollider2D>().enabled = enabled;
            if (enabled)
            {
                sprite_.color = Color.white;
                text_.color = Color.white;
            }
            else
            {
                sprite_.color = Color.gray;
                text_.color = Color.gray;
            }
        }

        public void setEnableCollider(bool enabled)
        {
            // Disabling always applies, but enabling only applies while is_enable_ is set. For
            // example, after setEnable(false), a call to setEnableCollider(true) leaves the
            // collider off.
            if (is_enable_ || !enabled)
            {
                object_.GetComponent<BoxCollider2D>().enabled = enabled;
            }
        }

        void _push()
        {
            Singleton< CharacterInfoMain >.instance.playSe("select");
            Singleton< CharacterInfoMain >.instance.goDramaConnect(button_id_);
        }
    }
}

/*
 * Makes a set of child sprites and text meshes follow the alpha of this object's tk2dSprite, which
 * a tk2dSpriteAlphaAnimation drives. Each child's alpha is the parent alpha times that child's own
 * stored base alpha. Start records the base alphas. Update runs only while a fade plays and
 * disables itself once the animation reports its end. alphaOut captures the current child alphas
 * again before reversing, so the fade-out starts from what the children show at that moment.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.CharacterInfo
{
    public class CharacterInfoAlphaController : MonoBehaviour
    {
        /// <summary>
        /// Root objects whose descendants, and the roots themselves, are faded.
        /// </summary>
        [SerializeField]
        GameObject[] obj_list_;
        tk2dSprite sprite_;
        List<AlphaObject> sprite_list_ = new List<AlphaObject>();
        List<AlphaObject> text_list_ = new List<AlphaObject>();
        tk2dSpriteAlphaAnimation anim_;

        public void alphaIn()
        {
            anim_.play();
            // Enabling the component starts Update, which Awake switched off.
            enabled = true;
        }
        public void alphaOut()
        {
            // The bases are refreshed before reversing, so a child whose alpha changed since Start
            // fades out from its current value.
            updateSpriteList();
            updateTextMeshList();
            anim_.reverse();
            enabled = true;
        }
        void Awake()
        {
            sprite_ = gameObject.GetComponent<tk2dSprite>();
            anim_ = gameObject.GetComponent<tk2dSpriteAlphaAnimation>();
            // Kept off so Update touches nothing until alphaIn or alphaOut is called.
            enabled = false;
        }
        void Start()
        {
            // The lists are built in Start, so the base alphas are the children's colours at that
            // point.
            createList();
        }
        void Update()
        {
            // For example, a parent alpha of 0.5 and a child base of 0.8 write 0.4 to the child.
            float alpha = sprite_.color.a;
            changeSpriteAlphaInChilden(alpha);
            changeTextMeshAlphaInChilden(alpha);
            // The alpha is applied before the end check, so the final frame's value still reaches
            // the children.
            if (anim_.isEnd())
            {
                enabled = false;
            }
        }
        void createList()
        {
            foreach (GameObject obj in obj_list_)
            {
                // GetComponentsInChildren without includeInactive skips inactive children. Those
                // children are never added and never faded.
                tk2dBaseSprite[] tk2d_sprite_array = obj.transform.GetComponentsInChildren<tk2dBaseSprite>();
                foreach (tk2dBaseSprite tk2d_sprite in tk2d_sprite_array)
                {
                    AlphaObject alpha = new AlphaObject();
                    alpha.object_ = tk2d_sprite;
                    alpha.alpha_ = tk2d_sprite.color.a;
                    sprite_list_.Add(alpha);
                }
            }
            foreach (GameObject obj in obj_list_)
            {
                TextMesh[] text_mesh_array = obj.transform.GetComponentsInChildren<TextMesh>();
                foreach (TextMesh text_mesh in text_mesh_array)
                {
                    AlphaObject alpha = new AlphaObject();
                    alpha.object_ = text_mesh;
                    alpha.alpha_ = text_mesh.color.a;
                    text_list_.Add(alpha);
                }
            }
        }
        void changeSpriteAlphaInChilden(float alpha)
        {
            foreach (AlphaObject obj in sprite_list_)
            {
                tk2dBaseSprite sprite = obj.object_ as tk2dBaseSprite;
                Color color = sprite.color;
                sprite.color = new Color(color.r, color.g, color.b, (alpha * obj.alpha_));
            }
        }

        void changeTextMeshAlphaInChilden(float alpha)
        {
            foreach (AlphaObject obj in text_list_)
            {
                TextMesh text_mesh = obj.object_ as TextMesh;
                Color color = text_mesh.color;
                text_mesh.color = new Color(color.r, color.g, color.b, (alpha * obj.alpha_));
            }
        }

        void updateSpriteList()
        {
            foreach (AlphaObject obj in sprite_list_)
            {
                tk2dBaseSprite sprite = obj.object_ as tk2dBaseSprite;
                obj.alpha_ = sprite.color.a;
            }
        }

        void updateTextMeshList()
        {
            foreach (AlphaObject obj in text_list_)
            {
                TextMesh text_mesh = obj.object_ as TextMesh;
                obj.alpha_ = text_mesh.color.a;
            }
        }

        /// <summary>
        /// The component is stored as object so one record type serves both lists. Each loop casts
        /// it back to its own type.
        /// </summary>
        private class AlphaObject
        {
            public object object_;
            public float alpha_;
        }
    }
}

/*
 * Spawns tutorial icons by cloning either a class-style template or a Maria piece template. It
 * picks each clone's sprite by name, parents the clone here at a local x/y, and keeps it in one
 * list so clearIcon can destroy every icon at once.
 */
using System.Collections.Generic;
using UnityEngine;
using ellania;

namespace ellania.Tutorial
{
	public class TutorialIcon : MonoBehaviour
	{	
        [SerializeField]
        GameObject class_icon_;

        [SerializeField]
        GameObject maria_icon_;

        /// <summary>
        /// Index order matches in_type: for example 2 gives "character_style_grappler"; a value
        /// outside 0 to 3 throws IndexOutOfRangeException.
        /// </summary>
        string[] style_type_ = { "fencer", "defender", "grappler", "healer" };

        List<GameObject> list_ = new List<GameObject>();

        public void addClassIcon(float in_pos_x, float in_pos_y, int in_type)
        {
            GameObject clone = Instantiate(class_icon_) as GameObject;
            clone.SetActive(true);

            tk2dSprite sprite = clone.GetComponent<tk2dSprite>();
            sprite.spriteId = sprite.GetSpriteIdByName("character_style_" + style_type_[in_type]);
            
            setParent(clone, in_pos_x, in_pos_y);
            list_.Add(clone);
        }

        public void addMariaPieceIcon(float in_pos_x, float in_pos_y)
        {
            GameObject clone = Instantiate(maria_icon_) as GameObject;
            clone.SetActive(true);

            tk2dSprite sprite = clone.GetComponent<tk2dSprite>();
            sprite.spriteId = sprite.GetSpriteIdByName("shop_icon_mariapiece0");

            setParent(clone, in_pos_x, in_pos_y);
            list_.Add(clone);
        }

        /// <summary>
        /// x and y become local coordinates under this object, while the clone's current world z is
        /// reused as its local z.
        /// </summary>
        private void setParent(GameObject in_clone, float in_pos_x, float in_pos_y)
        {
            in_clone.transform.parent = transform;

            Vector3 pos = in_clone.transform.position;
            pos.x = in_pos_x;
            pos.y = in_pos_y;
            in_clone.transform.localPosition = pos;
        }

        /// <summary>
        /// The list empties immediately, while the objects themselves are removed at the end of the
        /// frame.
        /// </summary>
        public void clearIcon()
        {
            foreach (var l in list_)
            {
                Destroy(l);
            }
            list_.Clear();
        }
	}
}

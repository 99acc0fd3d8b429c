/*
 * Spawns highlight marks for tutorial steps by cloning one of four template objects: a sliced
 * frame, two arrows and a circle. Each clone is made active, parented under this component and
 * placed at a local x/y. Every clone goes into one list, so setAccentFramePosition moves them all
 * to one world position and clearAccentFrame destroys them all. Sizes pass through setScale, which
 * sets pixel dimensions on sliced sprites or a size/100 scale on plain sprites, on the clone and
 * on each of its direct children.
 */
using System.Collections.Generic;
using UnityEngine;
using ellania;

namespace ellania.Tutorial
{
	public class TutorialAccentFrame : MonoBehaviour
	{	
        [SerializeField]
        GameObject frame_;

        [SerializeField]
        GameObject arrow_;

        [SerializeField]
        GameObject arrow2_;
        
        [SerializeField]
        GameObject circle_;

        /// <summary>
        /// Every clone made by the add methods, in creation order; the reposition and clear methods
        /// both walk this list.
        /// </summary>
        List<GameObject> list_ = new List<GameObject>();

        /// <summary>
        /// Returns the list itself, not a copy, so a caller that adds or removes entries changes
        /// what clearAccentFrame will destroy.
        /// </summary>
        public List<GameObject> accent_frame_list
        {
            get { return list_; }
        }
        
        /// <summary>
        /// in_size_x/in_size_y become the sliced dimensions, and in_scale_y then stretches the
        /// frame vertically on top of those dimensions.
        /// </summary>
        public void addAccentFrame(float in_pos_x, float in_pos_y, float in_size_x, float in_size_y, float in_scale_y = 1.0f)
        {
            GameObject clone = Instantiate(frame_) as GameObject;
            clone.SetActive(true);

            setParent(clone, in_pos_x, in_pos_y);
            setScale(clone, in_size_x, in_size_y);
            // Requires the frame template to carry a tk2dSlicedSprite on itself and on its first
            // child; both get the same y scale.
            clone.GetComponent<tk2dSlicedSprite>().scale = new Vector3(1.0f, in_scale_y, 1.0f);
            clone.transform.GetChild(0).GetComponent<tk2dSlicedSprite>().scale = new Vector3(1.0f, in_scale_y, 1.0f);
            list_.Add(clone);
        }

        public void addAccentArrow(float in_pos_x, float in_pos_y)
        {
            GameObject clone = Instantiate(arrow_) as GameObject;
            clone.SetActive(true);

            setParent(clone, in_pos_x, in_pos_y);
            list_.Add(clone);
        }

        public void addAccentArrow2(float in_pos_x, float in_pos_y)
        {
            GameObject clone = Instantiate(arrow2_) as GameObject;
            clone.SetActive(true);

            setParent(clone, in_pos_x, in_pos_y);
            list_.Add(clone);
        }

        public void addAccentCircle(float in_pos_x, float in_pos_y, float in_size_x, float in_size_y)
        {
            GameObject clone = Instantiate(circle_) as GameObject;
            clone.SetActive(true);

            setParent(clone, in_pos_x, in_pos_y);
            setScale(clone, in_size_x, in_size_y);
            list_.Add(clone);
        }

        /// <summary>
        /// Moves every tracked clone to the same world position, dropping the offsets that
        /// setParent gave them.
        /// </summary>
        public void setAccentFramePosition(Vector3 in_position)
        {
            foreach (var l in list_)
            {
                l.transform.position = in_position;
            }
        }

        /// <summary>
        /// Shared placement for all add methods: x and y become local coordinates under this
        /// object, and the z of the clone's current world position is reused as its local z.
        /// </summary>
        private void setParent(GameObject in_clone, float in_pos_x, float in_pos_y)
        {
            // Parenting comes first, so the position read next is the clone's world position after
            // it joins this transform.
            in_clone.transform.parent = transform;
            
            Vector3 pos = in_clone.transform.position;
            pos.x = in_pos_x;
            pos.y = in_pos_y;
            in_clone.transform.localPosition = pos;
        }

        /// <summary>
        /// Applies a requested size in one of two ways, depending on which sprite type the clone
        /// carries.
        /// </summary>
        private  void setScale(GameObject in_clone, float in_size_x, float in_size_y)
        {
            tk2dSlicedSprite slicedSprite = in_clone.GetComponent<tk2dSlicedSprite>();
            // Sliced sprites take the size directly as dimensions, for example 200 by 50 gives
            // dimensions (200, 50).
            if (slicedSprite != null)
            {
                Vector2 dimensions = new Vector2(in_size_x, in_size_y);
                slicedSprite.dimensions = dimensions;

                // Assumes every direct child also carries a tk2dSlicedSprite, and gives it the
                // same dimensions as the parent.
                foreach (Transform t in in_clone.transform)
                {
                    slicedSprite = t.GetComponent<tk2dSlicedSprite>();
                    slicedSprite.dimensions = dimensions;
                }
            }
            else
            {
                // Reached only when no sliced sprite is present; if there is no tk2dSprite either,
                // the size is ignored.
                tk2dSprite sprite = in_clone.GetComponent<tk2dSprite>();
                if (sprite != null)
                {
                    // Plain sprites treat 100 as unit scale, so a size of 200 by 50 becomes scale
                    // (2, 0.5, 1).
                    Vector3 scale = new Vector3(in_size_x / 100.0f, in_size_y / 100.0f, 1.0f);
                    sprite.scale = scale;

                    // As with sliced sprites, each direct child is expected to carry a tk2dSprite
                    // and gets the same scale.
                    foreach (Transform t in in_clone.transform)
                    {
                        sprite = t.GetComponent<tk2dSprite>();
                        sprite.scale = scale;
                    }
                }
            }
        }

        /// <summary>
        /// Destroy removes the objects at the end of the frame, but the list is emptied at once, so
        /// later add calls start from an empty list.
        /// </summary>
        public void clearAccentFrame()
        {
            foreach (var l in list_)
            {
                Destroy(l);
            }
            list_.Clear();
        }
	}
}

/*
 * Builds a grid of result item icons over a stack of background windows. createItem creates two
 * pools named after this object and spawns one window per row of column_max_ items. It then spawns
 * the items and moves bottom_obj_ below the last row. Windows are spaced by the window prefab's
 * height, and items by the item prefab's width and height.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ellania.Battle
{
	public class BattleResultItemCtrl : MonoBehaviour
	{
        private PathologicalGames.SpawnPool spawn_pool_window_;
        private PathologicalGames.SpawnPool spawn_pool_item_;

        [SerializeField]
        private GameObject body_obj_;

        [SerializeField]
        private GameObject list_obj_;

        [SerializeField]
        private GameObject bottom_obj_;

        [SerializeField]
        private BattleResultItem prefab_window_;

        [SerializeField]
        private BattleResultItem prefab_item_;

        private int column_max_ = 5;
        public int column_max { get { return column_max_; } }

        private int item_num_ = 10;

        public void createItem(int in_num, List<int> sprit_id)
        {
            item_num_ = in_num;

            // Each call creates new pools named from this object's name with the suffixes _window
            // and _item.
            spawn_pool_window_ = PathologicalGames.PoolManager.Pools.Create(name + "_window");
            spawn_pool_window_.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab_window_.transform));

            spawn_pool_item_ = PathologicalGames.PoolManager.Pools.Create(name + "_item");
            spawn_pool_item_.CreatePrefabPool(new PathologicalGames.PrefabPool(prefab_item_.transform));
            
            // Rows needed, rounded up: with rows of 5, 10 items give 2 rows, 11 give 3 and 0 give
            // 0.
            int window_height = (item_num_ / column_max_) + (((item_num_ % column_max_) > 0) ? 1 : 0);

            spawn_window(window_height);
            spawn_item(item_num_, sprit_id);

            // The bottom object sits the height of the window stack plus 66 below the origin. For
            // example, 2 rows with the default height of 240 give 546.
            float line_height = (float)window_height * (float)prefab_window_.getHeight() + 66.0f;

            bottom_obj_.transform.localPosition = new Vector3(0.0f, -line_height, 0.0f);
        }

        private void spawn_window(int count)
        {
            // The first window sits at -117, and each next one a full window height lower, at z
            // -1.
            float orign_height = -117.0f;

            for (Int32 index = 0; index < count; ++index)
            {
                String obj_name = name + "_window";
                Transform tr = spawn_pool_window_.Spawn(prefab_window_.name);
                ScriptHelper.SetLayerAllChildren(tr.transform, gameObject.layer);
                tr.parent = body_obj_.transform;
                // Every window gets the same name.
                tr.name = obj_name;
                tr.localPosition = new Vector3(0.0f, orign_height, -1.0f);
                orign_height = orign_height - prefab_window_.getHeight();
            }
        }

        private void spawn_item(Int32 count , List<int> sprite_id)
        {
            float orign_height = 0.0f;
            float space_width = 0.0f;

            for (Int32 index = 0; index < count; ++index)
            {
                String obj_name = name + "_item_" + index.ToString("D8");
                Transform tr = spawn_pool_item_.Spawn(prefab_item_.name);

                BattleResultItem theObject = tr.GetComponent<BattleResultItem>();
                // Items past the end of the sprite list keep the prefab's icon.
                if (index < sprite_id.Count)
                {
                    theObject.SetIconSprite(sprite_id[index]);
                }

                ScriptHelper.SetLayerAllChildren(tr.transform, gameObject.layer);
                tr.parent = list_obj_.transform;
                tr.name = obj_name;
                // Items sit at z -2, against the windows' -1, and each one steps right by the item
                // width.
                tr.localPosition = new Vector3(space_width, orign_height, -2.0f);
                space_width = space_width + prefab_item_.getWidth();

                // After every column_max_-th item a new row starts. With 5 columns, index 5 goes
                // back to x 0, one item height lower.
                if ((index + 1) % column_max_ == 0)
                {
                    space_width = 0.0f;
                    orign_height = orign_height - prefab_item_.getHeight();
                }
            }
        }
	}
}

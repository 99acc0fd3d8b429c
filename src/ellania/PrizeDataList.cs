/*
 * Lays out a grid of prize icons. createList creates a pool named PrizeDataList and spawns one
 * icon per prize under area_parent_ on that parent's layer. It registers character prizes for icon
 * download, starts the download once, and then positions the icons. deleteList despawns every
 * pooled icon and clears the list.
 */
using System.Collections.Generic;

using UnityEngine;
using PathologicalGames;

namespace ellania
{
	public class PrizeDataList : MonoBehaviour
	{
		[SerializeField] private Transform icon_master_object_ = null;
		[SerializeField] private Transform area_parent_ = null;

		private SpawnPool	spawn_pool_ = null;

		protected List<ItemIcon>	item_list_ = new List<ItemIcon>();

		[SerializeField] int space_x_ = 123;
		[SerializeField] int space_y_ = -120;

		public void createList(PrizeData[] in_data_list)
		{
			spawn_pool_ = PoolManager.Pools.Create("PrizeDataList");
			spawn_pool_.CreatePrefabPool(new PrefabPool(icon_master_object_));

			var icon_manager = GameSystem.instance.icon_manager;

			foreach(var data in in_data_list)
			{
				Transform trans = spawn_pool_.Spawn(icon_master_object_.name);
				trans.parent = area_parent_;
				ScriptHelper.SetLayerAllChildren(trans.gameObject.transform, area_parent_.gameObject.layer);

				var icon = trans.gameObject.GetComponent<ItemIcon>();
				icon.setItem(data);

				if(data.type == GameDef.PRIZE_TYPE_CHARACTER)
				{
					icon_manager.addUpdateCallback(icon.loadCallback);
				}
				item_list_.Add(icon);
			}
			icon_manager.download();
			_setIconPosition(item_list_);
		}

		public void deleteList()
		{
			spawn_pool_.DespawnAll();
			item_list_.Clear();
		}
		private void _setIconPosition(List<ItemIcon> in_item_list)
		{
			int index = 0;
			foreach(var item in in_item_list)
			{
				// Icons fill rows of five: with the default spacing, index 7 lands in column 2,
				// row 1, at x 246 and y -120.
				item.gameObject.transform.localPosition = new Vector3((space_x_ * (int)(index % 5)), (int)space_y_ * Mathf.Floor((int)(index / 5)), 0);
				index++;
			}
		}
	}
}

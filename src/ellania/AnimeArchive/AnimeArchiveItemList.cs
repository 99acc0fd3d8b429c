/*
 * Builds the scrolling anime list. initialize creates a pool named ItemList with the master row as
 * its prefab. createItem sizes the scroll area and spawns one row per entry, and deleteItemList
 * despawns all rows. initialize has to run before createItem, because the pool is created there.
 */
using UnityEngine;
using PathologicalGames;

namespace ellania.AnimeArchive {
  public class AnimeArchiveItemList : MonoBehaviour {
    SpawnPool spawn_pool_;
    float     top_position_ ;

    AnimeData[] item_list_;

    [SerializeField]
    AnimeArchiveItem spawn_master_object_ = null;

    [SerializeField]
    tk2dUIScrollableArea scroll_area_ = null;

    [SerializeField]
    Transform area_parent_ = null;

    public void initialize() {
      spawn_pool_ = PoolManager.Pools.Create("ItemList");
      spawn_pool_.CreatePrefabPool(new PrefabPool(spawn_master_object_.transform));
    }
    public void createItem(AnimeData[] in_list) {
      // The content length is row height times entry count; for example, 5 entries of 240 give
      // 1200.
      var height = spawn_master_object_.getHeight() * in_list.Length;
      scroll_area_.Value = 0;
      scroll_area_.ContentLength = height;
      top_position_ = -area_parent_.localPosition.y;
      item_list_ = in_list;

      _spawn(top_position_);
    }
    public void deleteItemList() {
      spawn_pool_.DespawnAll();
    }
    void _spawn(float in_top_position) {
      float pos = 0.0f;

      for (var index = 0; index < item_list_.Length ; index++) {
        // D8 zero-pads the index, so row 3 is named item00000003 and the names sort in list order.
        var item_name = "item" + index.ToString("D8");
        var obj = spawn_pool_.Spawn(spawn_master_object_.name);
        obj.parent = area_parent_;
        obj.name = item_name;
        obj.localPosition = new Vector3(0.0f, pos, -1);

        AnimeArchiveItem anime_command = obj.GetComponent<AnimeArchiveItem>();
        anime_command.anime_data = item_list_[index];
        // A pub_flg of 1 shows the On board. Any other value shows Off and disables the row's
        // button.
        anime_command.setSpriteBoard((item_list_[index].pub_flg == 1) ? AnimeArchiveItem.BoardType.On : AnimeArchiveItem.BoardType.Off);
        anime_command.setSpriteImage(item_list_[index].thumbnail);
        anime_command.setTitleMessage(item_list_[index].title);
        anime_command.setStoryMessage(item_list_[index].outline);
        anime_command.setSpriteTitle(item_list_[index].legion);

        // Each following row sits one row height lower, so with the default height the rows are at
        // 0, -240, -480 and so on.
        pos -= spawn_master_object_.getHeight();
      }
    }
    void _reflesh(float in_top_position) {
    }
    void Update() {
    }
  }
}

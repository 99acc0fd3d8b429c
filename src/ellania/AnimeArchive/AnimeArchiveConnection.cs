/*
 * Fetches the anime list from the server and rebuilds the scrolling item list from it before
 * finishing the state.
 */
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.AnimeArchive {
  [ActionCategory("AnimeArchive")]
  public class AnimeArchiveConnection : ConnectionLauncherDesableState {
    // constructor

    public AnimeArchiveConnection() {

    }
    public override void OnEnter() {
      _request(AnimeListRequest.Create());
    }
    protected override void _requestSuccess(ServerWebResponse in_response) {
      AnimeListResponse response = in_response as AnimeListResponse;

      // initialize creates the item pool, so it must run before createItem spawns rows into that
      // pool.
      AnimeArchiveMain.instance.item_list.initialize();
      AnimeArchiveMain.instance.item_list.createItem(response.anime_list);

      Finish();
    }
  }
}

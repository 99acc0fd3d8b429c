/*
 * Asks the server for player parameters for the anime chosen in AnimeArchiveMain. The response is
 * stored on AnimeArchiveMain.bch_data, where AnimeArchiveMovieState reads it to start playback.
 */
using HutongGames.PlayMaker;
using ellania.State;

namespace ellania.AnimeArchive {
  [ActionCategory("AnimeArchive")]
  public class AnimeArchiveBchConnection : ConnectionLauncherDesableState {
    // constructor

    public AnimeArchiveBchConnection() {

    }
    public override void OnEnter() {
      // The device id is 2 by default and 1 on iPhone builds, and it is sent with the selected
      // anime id.
      int device_id = 2;
      if (UnityEngine.Application.platform == UnityEngine.RuntimePlatform.IPhonePlayer) {
        device_id = 1;
      }

      _request(CommonGetBchPlayerParamRequest.Create(AnimeArchiveMain.instance.select_data.id, device_id));
    }
    protected override void _requestSuccess(ServerWebResponse in_response) {
      AnimeArchiveMain.instance.bch_data = in_response as CommonGetBchPlayerParamResponse;

      Finish();
    }
  }
}

/*
 * Plays the selected anime through BchPlayer. OnEnter stops the BGM, copies the player parameters
 * from AnimeArchiveMain.bch_data, and then sets up and launches the player. OnUpdate finishes the
 * state once playback stops and restarts BGM 0.
 */
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.AnimeArchive {
  [ActionCategory("AnimeArchive")]
  public class AnimeArchiveMovieState : FsmStateAction {
    // constructor

    public AnimeArchiveMovieState() {
    }
    public override void OnEnter() {
      Debug.Log("AnimeArchiveMovieState : strat.");

      AnimeArchiveMain.instance.stopBgm();

      VodPlayerParam vodPlayerParam = new VodPlayerParam();
      {
        // vod再生に必要な情報
        CommonGetBchPlayerParamResponse bch_data = AnimeArchiveMain.instance.bch_data;
        vodPlayerParam.pid       = bch_data.pid;
        vodPlayerParam.plyr_ssn  = bch_data.plyr_ssn;
        vodPlayerParam.page_ssn  = bch_data.page_ssn;
        vodPlayerParam.d         = bch_data.d;
        vodPlayerParam.bk        = "http://player.example";
      }

      // vodPlayer起動処理
      try {
        BchPlayer.setupVodPlayer(vodPlayerParam);
        BchPlayer.launchVodPlayer();
      } catch (System.Exception e) {
        // 起動処理に失敗した場合
        if (e.Message != null) {
          Debug.Log("***** " + e.Message + " *****");
        }
        // If setup or launch throws, the state finishes at once without restarting the BGM.
        Finish();
        return;
      }
    }
    public override void OnUpdate() {
      // 動画終了判定
      if (!BchPlayer.isPlaying()) {
        Debug.Log("AnimeArchiveMovieState : end.");
        AnimeArchiveMain.instance.playBgm(0);
        Finish();
      }
    }
  }
}

/*
 * Plays a movie inside an adventure script and holds the script until the movie has stopped and
 * been disposed. init shows the movie object and its background, leaves only the skip button
 * usable, and points the Android back key at the controller's movie-skip flag instead of the
 * normal skip handler. update stops playback when the movie ends or a skip is requested, then
 * waits for the player to report stopped before disposing. final moves the skip button back and
 * restores the back key handler.
 */
using UnityEngine;

namespace ellania.Adventure
{
	public class AdventureCommand_Movie : IAdventureCommand
	{
	    private MovieObject movie_object_ = null;
		private GameObject movie_back_ground_ = null;

		private AdventureSystemMain adventure_system_ = null;
		private AdventureController adventure_ctrl_   = null;

		/// <summary>
		/// Set once playback has been stopped; from then on update only waits for the player to
		/// report stopped.
		/// </summary>
		private bool is_end_ = false;
		private bool is_dispose_ = false;

		/// <summary>
		/// Seconds since init; a skip request has no effect until this passes 1.0.
		/// </summary>
		private float timer_ = 0;

		public void init(AdventureSystemMain in_owner, string in_param1, string in_param2)
		{
			adventure_system_ = in_owner;
			adventure_ctrl_   = adventure_system_.adventure_ctrl;

			movie_object_ = in_owner.movie_object;
			movie_back_ground_ = in_owner.movie_background;

			// ボタンを押せないようにする.
			adventure_ctrl_.setButtonListEnable (0, false);
			// スキップのみ押せるようにする.
			adventure_ctrl_.setButtonListEnable(2, true);

			// スキップボタンの位置を変える.
			adventure_system_.skip_button_move.setPoint(1);

			// オブジェクトを有効化.
			movie_object_.gameObject.SetActive (true);
			movie_back_ground_.SetActive (true);

			// 動画再生.
			movie_object_.play (in_param1);

			is_end_ = false;
			is_dispose_ = false;

			this.timer_ = 0;

			// Androidのバックキーによるスキップ機能の設定.
			adventure_system_.android_back_key.back -= adventure_system_._Skip;
			// The back key now only sets adventure_movie_skip on the controller, which update
			// reads; final swaps the handlers back.
			adventure_system_.android_back_key.back += adventure_ctrl_.setAdventureMovieSkip;
			adventure_system_.android_back_key.enabled = true;
		}
		
		public void update()
		{
			// 動画再生が終了した.
			if (is_end_) {
				if (movie_object_.movie.is_stop) {
					// 今のアドベンチャーだと2重呼ばれるので.
					movie_object_.Dispose();
					movie_object_.gameObject.SetActive(false);
					movie_back_ground_.SetActive(false);
					is_dispose_ = true;
				}
				return;
			}

			timer_ += Time.deltaTime;
			
			// A skip flag set early is not cleared, so it still counts later: a request at 0.4 s
			// stops the movie on the first update after 1.0 s.
			if ((1.0f < timer_ && adventure_ctrl_.adventure_movie_skip) || movie_object_.is_end) {
				is_end_ = true;

				movie_object_.stop();
				// Clearing the flag stops it from ending the next movie command as soon as that
				// one passes 1.0 s.
				adventure_ctrl_.adventure_movie_skip = false;
			}
		}
		
		public bool trigger()
		{
			bool tr = true;
			// Completes only after update has disposed the movie and hidden its objects.
			return (is_dispose_ == tr);
		}
		
		public void final()
		{
			// オリジナルである程度ボリュームが小さい.
			// Bgmだとボリュームが小さい.
			GameSystem.instance.audio_system.FadeInBgm (0.1f);

			// スキップボタンの位置を元に戻す.
			adventure_system_.skip_button_move.setPoint(0);
            
			// Androidのバックキーによるスキップ機能の設定を元に戻す.
			adventure_system_.android_back_key.enabled = false;
			// The handlers are swapped while the back key component is disabled, and it is enabled
			// again in between.
			adventure_system_.android_back_key.back += adventure_system_._Skip;
			adventure_system_.android_back_key.enabled = true;
			adventure_system_.android_back_key.back -= adventure_ctrl_.setAdventureMovieSkip;
		}

	} // AdventureCommand_Movie

} // ellania.Adventure

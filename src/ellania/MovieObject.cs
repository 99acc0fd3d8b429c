/*
 * Plays a movie delivered as a TextAsset. play subscribes load to the proxy and starts an asset
 * load; load unsubscribes, deletes any earlier temp file, writes the bytes to a temp path named
 * after the file, then initializes and starts the CriMovie and fades out the BGM. Dispose deletes
 * that temp file, and is_end and is_playing read the player's status, returning false while no
 * player exists.
 */
using UnityEngine;
using System;
using System.IO;

namespace ellania
{
	/// <summary>
	/// ゲーム固有汎用ムービー端末.
	/// </summary>
	public class MovieObject : MonoBehaviour, System.IDisposable {
		
		public CriMovie movie { get { return movie_; } }

		/// <summary>
		/// 終了してるか.
		/// </summary>
		public bool is_end { get { if(movie_.mana_player != null && movie_.mana_player.status == CriManaPlayer.Status.PlayEnd) return true; return false; } }
		
		public bool is_playing { get { if(movie_.mana_player != null && movie_.mana_player.status == CriManaPlayer.Status.Playing) return true; return false; }}

		[SerializeField]
		private CriMovie movie_;

		[SerializeField]
		private AssetProxy proxy_;

		private string temp_name_ = string.Empty;

		/// <summary>
		/// 再生.
		/// </summary>
		public void play(string in_file_name)
		{
			Debug.Log ("movie play.");

			// プロキシビンドイベント.
			proxy_.dlgt += load;

			// The name is kept for the callback, which builds the temp path from it once the load
			// finishes.
			temp_name_ = in_file_name;

			// ロード開始.
			AssetManager.Load ("Assets/Bundles/movies/" + in_file_name + ".bytes", proxy_);
		}

		/// <summary>
		/// 停止
		/// </summary>
		public void stop()
		{
			movie_.Stop ();
		}

		/// <summary>
		/// 廃棄.
		/// </summary>
		public void Dispose()
		{
			_clearFile ();
		}
		
		/// <summary>
		/// ロードが終わり次第.
		/// </summary>
		/// <param name='in_object'>
		/// In_object.
		/// </param>
		/// <param name='in_proxy'>
		/// In_proxy.
		/// </param>
		private void load(UnityEngine.Object in_object, AssetProxy in_proxy)
		{
			// The handler removes itself from the proxy, so each subscription made by play fires
			// once; the previous temp file is deleted before the new bytes go to the same path.
			Debug.Log ("movie load.");

			// プロキシ解除.
			in_proxy.dlgt -= load;
			
			// 一時ファイル消す.
			_clearFile ();
			
			// アセットを書き出す.
			var path = _saveFile (in_object);
			Debug.Log ("movie path : " + path);

			// ムービー初期化.
			movie_.Init (path, null);
			movie_.FullScreen ();
			movie_.ReBuild ();
			// The stored BGM volume is an integer divided by 10, so a stored 7 gives player volume
			// 0.7, and a missing key reads as 0.
			movie_.mana_player.volume = PlayerPrefs.GetInt("valume_bgm") / (float)10;
			movie_.Play ();
			// BGMはフェードアウト.
			GameSystem.instance.audio_system.FadeOutBgm (0.1f);
		}

		/// <summary>
		/// ロードしてきたファイルを書き込み.
		/// </summary>
		/// <returns >
		/// The file.
		/// </returns>
		/// <param name='in_object'>
		/// In_object.
		/// </param>
		private string _saveFile(UnityEngine.Object in_object)
		{
			// 保存ファイル名.
			var save_path = ABD.GetAssetDownloadTmpPath() + temp_name_;

			try
			{
				// Only UnityException is caught and logged, with the path still returned; any
				// other exception from reading the bytes or writing the file leaves this method.
				var ta = in_object as TextAsset;
				
				// バイナリデータ取得.
				var bin = ta.bytes;
				
				// ファイルパス表示.
				Debug.Log("Saved text file : " + save_path + " / size : " + bin.Length);
				
				// 書き込み.
				using( var f = new FileStream( save_path, FileMode.Create, FileAccess.ReadWrite ) ){
					// FileMode.Create overwrites an existing file with the same name.
					f.Write(bin, 0, bin.Length);
				}
			}
			catch (UnityException ex) {
				Debug.LogError("movie writing unity exception:" + ex);
			}
			
			return save_path;
		}
		
		/// <summary>
		/// ロードしてきたファイルを削除.
		/// </summary>
		private void _clearFile()
		{
			var download_path = ABD.GetAssetDownloadTmpPath() + temp_name_;
			
			// Deleting only when the file exists means Dispose does nothing when no movie file was
			// written.
			if (File.Exists(download_path))
			{
				File.Delete(download_path);
			}
		}
	}
}

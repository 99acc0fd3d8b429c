/*
 * Loads an mp3 clip from the bgm folder of the bundle tree synchronously and hands it to the audio
 * system's BGM player.
 */
using UnityEngine;

namespace ellania
{
	/// <summary>
	/// アセットバンドルBGM.
	/// </summary>
	public class AssetbundleBgmObject : AssetbundleWavObject
	{

		/// <summary>
		/// 再生.
		/// </summary>
		public void play(string in_file_name)
		{
			var path = "Assets/Bundles/" + category_name + "/" + in_file_name + ".mp3";
			
			// アセットロード.
			l_asset = AssetManager.LoadSync (path);
			var clip = l_asset.mainAsset as AudioClip;
			
			GameSystem.instance.audio_system.PlayBgm (clip);
		}
		
		void Awake()
		{
			// The category name feeds both the path built in play and the base class's load and
			// Dispose.
			category_name = "bgm";
		}
	}
}

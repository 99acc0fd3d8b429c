/*
 * Loads a voice .wav synchronously and plays it, or logs a warning with the path when the bundle
 * has no main asset.
 */
using UnityEngine;

namespace ellania
{
	/// <summary>
	/// アセットバンドルボイス.
	/// </summary>
	public class AssetbundleVoiceObject : AssetbundleWavObject
	{
		/// <summary>
		/// 再生.
		/// </summary>
		public void play(string in_file_name)
		{
			var path = "Assets/Bundles/" + category_name + "/" + in_file_name + ".wav";
			
			// アセットロード.
			l_asset = AssetManager.LoadSync (path);
			
			// A null main asset skips playback, so the audio system is not handed a clip in that
			// case.
			if (l_asset.mainAsset != null)
			{
				var clip = l_asset.mainAsset as AudioClip;
				
				GameSystem.instance.audio_system.PlayVoice (clip);
			}
			else
			{
				Debug.LogWarning ("none voice : " + path);
			}
		}
		
		void Awake()
		{
			category_name = "voice";
		}
	}
}

/*
 * Same flow as the BGM object, but loads a .wav from the se folder and plays it as a sound effect.
 */
using UnityEngine;

namespace ellania
{
	/// <summary>
	/// アセットバンドルSE.
	/// </summary>
	public class AssetbundleSeObject : AssetbundleWavObject
	{
		/// <summary>
		/// 再生.
		/// </summary>
		public void play(string in_file_name)
		{
			var path = "Assets/Bundles/" + category_name + "/" + in_file_name + ".wav";
			
			// アセットロード.
			l_asset = AssetManager.LoadSync (path);
			var clip = l_asset.mainAsset as AudioClip;
			
			GameSystem.instance.audio_system.PlaySe (clip);
		}
		
		void Awake()
		{
			// The category name feeds both the path built in play and the base class's load and
			// Dispose.
			category_name = "se";
		}
	}
}

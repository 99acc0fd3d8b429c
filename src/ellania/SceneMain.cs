using System;
using UnityEngine;
using System.Collections.Generic;

namespace ellania
{
	/// <summary>
	/// Base for scene roots. instance comes from Singleton's scene search.
	/// </summary>
	[Serializable]
	public class SceneMain<T> : Singleton<T> where T : MonoBehaviour
	{
		/// <summary>
		/// BGMリスト
		/// </summary>
		[SerializeField]
		protected List<AudioClip> bgm_list_;

		/// <summary>
		/// SEリスト
		/// </summary>
		[SerializeField]
		protected List<AudioClip> se_list_;

		/// <summary>
		/// プロキシ
		/// </summary>
		[SerializeField]
		protected AssetProxy proxy_;

		/// <summary>
		/// 現在のBGM再生中かどうか
		/// </summary>
		/// <returns><c>true</c>, if play bgm was ised, <c>false</c> otherwise.</returns>
		/// <param name="in_name">audioファイル名</param>
		public bool isPlayBgm(string in_name)
		{
			return GameSystem.instance.audio_system.IsPlayingBgm(in_name);
		}

		/// <summary>
		/// Bgmの再生
		/// </summary>
		/// <param name="in_name">audioファイル名</param>
		public void playBgm(string in_name)
		{
			AudioClip l_clip = _getAudioClip(bgm_list_, in_name);

			if (l_clip != null)
			{
				GameSystem.instance.audio_system.PlayBgm(l_clip);
			}
		}

		/// <summary>
		/// BGMの再生
		/// </summary>
		/// <param name="index">BGMのインデックス番号</param>
		public void playBgm(int index = 0)
		{
			// Does nothing while any BGM is playing, so it never switches tracks. Use the name
			// overload to change BGM.
			if (!GameSystem.instance.audio_system.IsPlayingBgm())
			{
				if (bgm_list_ == null ||
				   index >= bgm_list_.Count)
				{
					Debug.LogError("bgm_list error");

					return;
				}

				playBgm(bgm_list_[index].name);
			}
		}

		/// <summary>
		/// Bgmの停止
		/// </summary>
		public void stopBgm()
		{
			GameSystem.instance.audio_system.StopBgm();
		}

		/// <summary>
		/// SEの再生
		/// </summary>
		/// <param name="in_name">audioファイル名</param>
		public void playSe(string in_name)
		{
			AudioClip l_clip = _getAudioClip(se_list_, in_name);

			if (l_clip != null)
			{
				GameSystem.instance.audio_system.PlaySe(l_clip);
			}
		}

		/// <summary>
		/// 配信データからのBGM再生
		/// </summary>
		/// <param name="in_file_name">ファイルネーム</param>
		public void playBundleBgm(string in_file_name)
		{
			// Replaces any serialized proxy with the component on this object.
			proxy_ = this.GetComponent<AssetProxy>();
			// Each call adds another handler. _loadAsset removes one each time it fires.
			proxy_.dlgt += _loadAsset;

			AssetManager.Load(in_file_name, proxy_);
		}

		/// <summary>
		/// 破棄時に呼ばれる
		/// </summary>
		private void OnDestroy()
		{
			if (proxy_ != null)
			{
				// Drops all handlers, so a load that completes later doesn't call into a destroyed
				// object.
				proxy_.dlgt = null;
				proxy_ = null;
			}
		}

		/// <summary>
		/// 指定の名前とリストのファイル名が同じであるAudioClipオブジェクトを返します.
		/// </summary>
		/// <returns>見つかったAudioClip、無い場合はnull</returns>
		/// <param name="in_list">AudioClipのリスト</param>
		/// <param name="in_name">ファイル名</param>
		private AudioClip _getAudioClip(List<AudioClip> in_list, string in_name)
		{
			// The first exact, case-sensitive name match wins. A null list throws.
			int l_index = in_list.FindIndex(
				(AudioClip clip) =>
			{
				return (String.Compare(clip.name, in_name) == 0);
			}
			   );

			if (0 <= l_index)
			{
				return in_list[l_index];
			}

			Debug.LogError("none AudioClip : name > [" + in_name + "]");

			return null;
		}

		/// <summary>
		/// BGMアセット読込完了時に呼ばれる
		/// </summary>
		/// <param name="in_object">PrefabのObject</param>
		/// <param name="in_proxy">プロキシ</param>
		private void _loadAsset(UnityEngine.Object in_object, AssetProxy in_proxy)
		{
			in_proxy.dlgt -= _loadAsset;
			// A loaded asset that isn't an AudioClip is passed on as null.
			AudioClip l_audio_clip = in_object as AudioClip;
			GameSystem.instance.audio_system.PlayBgm(l_audio_clip);
		}
	}
}

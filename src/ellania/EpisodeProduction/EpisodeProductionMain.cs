using UnityEngine;

namespace ellania.EpisodeProduction
{
	/// <summary>
	/// EpisodePreviewシーンのメインクラス
	/// </summary>
	public class EpisodeProductionMain : SceneMain<EpisodeProductionMain>
	{		
		/// <summary>
		/// エピソードデバッグフラグ
		/// </summary>
		public bool debug_episode_data_ = false;

	}
}

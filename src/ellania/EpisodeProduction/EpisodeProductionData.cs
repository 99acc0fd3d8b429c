using UnityEngine;

namespace ellania.EpisodeProduction
{
	/// <summary>
	/// エピソード演出のデータ
	/// </summary>
	public class EpisodeProductionData
	{
		/// <summary>
		/// エピソードのタイトルのデータ
		/// </summary>
		public EpisodeTitleData episode_title_data_;
		
		/// <summary>
		/// DRAMAのデータ
		/// </summary>
		public DramaData drama_data_;
		
		/// <summary>
		/// 次のSceneの名前
		/// </summary>
		public string next_scene_name_ = string.Empty;
	}
}

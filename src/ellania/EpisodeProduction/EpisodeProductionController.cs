/*
 * Scene component that holds a serialized EpisodeProductionSystem and hands it episode data.
 * StartEpisodeProduction stores the data, then copies the title, number and part text and the
 * drama data into the system.
 */
using UnityEngine;

namespace ellania.EpisodeProduction
{
	/// <summary>
	/// エピソード演出コントローラ
	/// </summary>
	public class EpisodeProductionController : MonoBehaviour
	{
		/// <summary>
		/// エピソード演出のシステム
		/// </summary>
		public EpisodeProductionSystem episode_production_system{
			get{ return episode_production_system_; }
		}
			
		/// <summary>
		/// エピソード演出のデータ
		/// </summary>
		public EpisodeProductionData episode_production_data{
			get{ return episode_production_data_; }
		}

		#region メソッド

		/// <summary>
		/// エピソード演出の開始
		/// </summary>
		public void StartEpisodeProduction(EpisodeProductionData in_episode_production_data_) {
		
			episode_production_data_ = in_episode_production_data_;
			
			// episode_title_data_ and the serialized system must be set before this call, since
			// both are dereferenced here; the title, number and part go into TextMesh texts.
			episode_production_system_.setEpisodeTitle(episode_production_data_.episode_title_data_.episode_title);
			episode_production_system_.setEpisodeNumber(episode_production_data_.episode_title_data_.episode_number);
			episode_production_system_.setEpisodePart(episode_production_data_.episode_title_data_.episode_part);
			episode_production_system_.setDramaData(in_episode_production_data_.drama_data_);
		}

		#endregion

		#region フィールド

		/// <summary>
		/// エピソード演出のシステム
		/// </summary>
		[SerializeField]
		EpisodeProductionSystem episode_production_system_;

		/// <summary>
		/// エピソード演出のデータ
		/// </summary>
		EpisodeProductionData episode_production_data_;

		#endregion
	}
}

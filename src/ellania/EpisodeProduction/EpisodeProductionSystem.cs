using UnityEngine;
using ellania;

namespace ellania.EpisodeProduction
{
	/// <summary>
	/// エピソード演出のシステム
	/// </summary>
	public class EpisodeProductionSystem : MonoBehaviour
	{		
		/// <summary>
		/// 黒板
		/// </summary>
		public FadeQuad fade{
			get{ return fade_; }
		}
		
		/// <summary>
		/// CALTAVANのロゴのスプライト
		/// </summary>
		public tk2dSprite caltavan_logo_sprite{
			get{ return caltavan_logo_sprite_; }
		}
				
		/// <summary>
		/// エピソードのタイトル
		/// </summary>
		public TextMesh episode_title{
			get{ return episode_title_; }
			
		}
		
		/// <summary>
		/// エピソードの番数
		/// </summary>
		public TextMesh episode_number{
			get{ return episode_number_; }
		}
		
		/// <summary>
		/// エピソードのパート
		/// </summary>
		public TextMesh part{
			get{ return part_; }
			
		}
		
		/// <summary>
		/// DRAMAのデータ
		/// </summary>
		public DramaData drama_data{
			get{ return drama_data_; }
		}	
		
		/// <summary>
		/// 細くなっていくカーブ
		/// </summary>
		public AnimationCurve fade_curve{
			// The curve is set in the inspector and is only passed out through this property. It
			// is not used in this class.
			get{ return fade_curve_; }
			
		}	
	
		#region メソッド
		
		/// <summary>
		/// エピソードのタイトルのセット
		/// </summary>
		/// <param name="in_episode_title"> エピソードのタイトル </param>
		public void setEpisodeTitle(string in_episode_title) {
			// The text meshes are set in the inspector. A missing reference throws when any of
			// these setters runs.
			episode_title_.text = in_episode_title;
		}

		/// <summary>
		/// エピソードの番数のセット
		/// </summary>
		/// <param name="in_episode_number"> エピソードの番数 </param>
		public void setEpisodeNumber(string in_episode_number) {
			episode_number_.text = in_episode_number;
		}
		
		/// <summary>
		/// エピソードのパートのセット
		/// </summary>
		/// <param name="in_episode_part"> エピソードのパート </param>
		public void setEpisodePart(string in_episode_part) {
			part_.text = in_episode_part;
		}
		
		/// <summary>
		///  DRAMAのデータのセット
		/// </summary>		
		/// <param name="in_drama_data"> DRAMAのデータ </param>
		public void setDramaData(DramaData in_drama_data){
			// Only the reference is stored. Nothing here reads or shows the drama data.
			drama_data_ = in_drama_data;
		}
		#endregion
		
		#region フィールド

		/// <summary>
		/// 黒板
		/// </summary>
		[SerializeField]
		FadeQuad fade_;
		
		/// <summary>
		/// CALTAVANのロゴのスプライト
		/// </summary>
		[SerializeField]
		tk2dSprite caltavan_logo_sprite_;
		
		/// <summary>
		/// エピソードのタイトル
		/// </summary>
		[SerializeField]
		TextMesh episode_title_;		

		/// <summary>
		/// エピソードの番数
		/// </summary>
		[SerializeField]
		TextMesh episode_number_;	
		
		/// <summary>
		/// エピソードのパート
		/// </summary>
		[SerializeField]
		TextMesh part_;	
		
		/// <summary>
		/// DRAMAのデータ
		/// </summary>
		DramaData drama_data_;
				
		/// <summary>
		/// 細くなっていくカーブ	
		/// </summary>
		[SerializeField]
		AnimationCurve fade_curve_;	
		
		#endregion		
	}
}

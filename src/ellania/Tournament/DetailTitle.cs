/*
 * Switches the detail window's title sprite to match the section being shown.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// 詳細ウィンドウのタイトル表示を管理する.
	/// </summary>
	public class DetailTitle : MonoBehaviour
	{
		public enum Mode{	Status,
							Regulation,
							Party,
		};

		[SerializeField] string[] sprite_name_;
		[SerializeField] tk2dSprite sprite_;

		public void setMode( Mode in_mode )
		{
			// The enum value indexes sprite_name_, so the array needs Status, Regulation and Party
			// names at positions 0, 1 and 2.
			sprite_.SetSprite( sprite_name_[ (int)in_mode ] ); 
		}
	}
}

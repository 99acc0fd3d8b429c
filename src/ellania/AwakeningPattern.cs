/*
 * Tab for one evolution pattern. "On" shows the normal sprite and disables the collider, while
 * "off" shows the _off sprite and enables it, so only unselected tabs take taps. A tap selects
 * pattern_index_ in the material window group.
 */
using UnityEngine;

namespace ellania
{
	namespace Awakening
	{
		public class AwakeningPattern : MonoBehaviour 
		{
			[SerializeField]
			private tk2dSprite sprite_;
			[SerializeField]
			private BoxCollider2D collider_;

			public void onPattern()
			{
				sprite_.SetSprite("evolution_pattern_" + pattern_index_.ToString("D2"));
				collider_.enabled = false;
			}

			public void offPattern()
			{
				sprite_.SetSprite("evolution_pattern_" + pattern_index_.ToString("D2") + "_off");
				collider_.enabled = true;
			}
			
			private int pattern_index_ = 0;
			public void setPatternIndex(int in_index)
			{
				pattern_index_ = in_index;
			}
			private void _pushPattern()
			{
				var main = Singleton<AwakeningMain>.instance;
				main.playSe("select");
				main.awakening_top.material_window_group.setMaterialPatternData(pattern_index_);
			}
		}
	}
}

/*
 * State passed to the character info scene and back: card id, scroll position, pattern index, list
 * type and view to return to.
 */
using UnityEngine;

namespace ellania
{
	namespace Awakening
	{
		public class AwakeningRestorationData
		{
			public AwakeningMain.AwakeningSceneType type_;
			public long card_id_ = 0;
			public float scroll_value_ = 0;
			public int pattern_index_ = 0;
			public AwakeningMain.AwakeningSceneType restoration_scene_ = AwakeningMain.AwakeningSceneType.kCharacterList;

		}
	}
}

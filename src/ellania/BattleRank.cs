/*
 * Plain component exposing a rank label, next-experience label and gauge.
 */
using UnityEngine;

namespace ellania
{
	namespace PvP
	{
		public class BattleRank:MonoBehaviour
		{
			public TextMesh rank_;
			public TextMesh next_exp_;
			public ClippedSpriteBarGauge gauge_;
		}
	}
}

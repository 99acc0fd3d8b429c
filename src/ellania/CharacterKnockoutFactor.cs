/*
 * Plain record of the character behind a knockout and three flags; Reset returns every field to
 * null or false for reuse.
 */
using UnityEngine;

namespace ellania {
	namespace Battle {
		public class CharacterKnockoutFactor {
			public Character character_;
			public bool cooperation_;
			public bool caltavan_rush_;
			public bool battle_piece_;

			public void Reset() {
				character_ = null;
				cooperation_ = false;
				caltavan_rush_ = false;
				battle_piece_ = false;
			}
		}
	}
}

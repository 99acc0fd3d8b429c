/*
 * A list of sell card entities that also exposes a serialized translation animation.
 */
using UnityEngine;

namespace ellania
{
	public class AbilityList : BaseList<ellania.Sell.SellCardEntity>
	{
		[SerializeField] private TranslationAnimation anim_ = null;

		public TranslationAnimation anim { get { return anim_; } }
	}
}

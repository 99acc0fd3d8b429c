/*
 * Holds the adventure scene's effect pool and spawns named effects from it.
 */
using UnityEngine;
using ellania.Battle;

namespace ellania.Adventure
{
	public class AdventureEffectField : MonoBehaviour
	{
		[SerializeField]
		private EffectPool effect_pool_ = null;

		public EffectPool effect_pool
		{
			get { return effect_pool_; }
		}
        
		public EffectObject createEffectObject(string in_effect_name)
		{		
			// Spawns the effect by name from the serialized pool.
			return effect_pool_.SpawnEffect(in_effect_name);
		}
	} // AdventureEffectField

} // ellania.Adventure

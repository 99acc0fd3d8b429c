/*
 * Loads an effect's data asset, spawns the named effect from the effect pool, and places it on the
 * adventure layer at a horizontal position given by the second parameter. All the work happens in
 * init, so the script advances on the first update.
 */
using UnityEngine;
using ellania.Battle;

namespace ellania.Adventure
{
	public class AdventureCommand_PlayEffect : IAdventureCommand
	{

		private AdventureSystemMain owner_ = null;
		private EffectObject effect_object_ = null;

		private bool end_ = false;

		public void init(AdventureSystemMain in_owner,string in_param1,string in_param2)
		{
			owner_ = in_owner;


			// エフェクトの取得.
			owner_.adventure_ctrl._loadEffect("Assets/Bundles/effect/" + in_param1 + "/AdventureEffectData.asset");
			EffectPool effect_pool = owner_.effect_eield.effect_pool;
			effect_object_ = effect_pool.SpawnEffect(in_param1);
			// The layer is set on the root first; the helper then applies it to the children.
			effect_object_.gameObject.layer = LayerMask.NameToLayer("Adventure");
			ScriptHelper.SetLayerAllChildren(effect_object_.transform);
			// Parsed with the invariant culture, so "1.5" means 1.5 on any locale; "-2" gives
			// localPosition (-2, 0, 30). A non-numeric value makes float.Parse throw.
			effect_object_.transform.localPosition = new Vector3(float.Parse(in_param2, System.Globalization.CultureInfo.InvariantCulture), 0.0f, 30.0f);
			// Set in init, so trigger is true on the first check.
			end_ = true;
		}
		
		public void update()
		{
		}

		public bool trigger()
		{
			return end_;
		}
		
		public void final()
		{
		}

	} // AdventureCommand_PlayEffect

} // ellania.Adventure

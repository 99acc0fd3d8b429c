/*
 * Spawns a named effect from the adventure effect field's pool, with no asset load first, and
 * places it on the adventure layer at a horizontal position given by the second parameter. It
 * finishes on the first update.
 */
using UnityEngine;
using ellania.Battle;

namespace ellania.Adventure
{
	public class AdventureCommand_SlashEffect : IAdventureCommand
	{
		private AdventureSystemMain owner_ = null;
		private EffectObject effect_object_ = null;
		
		private bool end_ = false;
		
		public void init(AdventureSystemMain in_owner,string in_param1,string in_param2)
		{
			owner_ = in_owner;
			effect_object_ = owner_.effect_eield.createEffectObject(in_param1);
			effect_object_.gameObject.layer = LayerMask.NameToLayer("Adventure");
			ScriptHelper.SetLayerAllChildren(effect_object_.transform);
			// Parsed with the invariant culture; "3" gives localPosition (3, 0, 30), and
			// non-numeric text makes float.Parse throw.
			effect_object_.transform.localPosition = new Vector3(float.Parse(in_param2, System.Globalization.CultureInfo.InvariantCulture), 0.0f, 30.0f);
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

	} // AdventureCommand_SlashEffect

} // ellania.Adventure

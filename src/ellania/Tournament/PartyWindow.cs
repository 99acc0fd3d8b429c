/*
 * Builds one party's member icons and name label. setup instantiates an icon for each party slot
 * with a positive base_id. Each icon gets card data made from the slot's base id and level and
 * registers its load callback with the shared icon manager.
 */
using UnityEngine;

namespace ellania.Tournament
{
	public class PartyWindow : MonoBehaviour
	{
		[SerializeField]
		private Transform icon_root_;

		[SerializeField]
		private GameObject icon_prefab_;
		
		[SerializeField]
		private Vector2 icon_space_;

		[SerializeField]
		private TextMesh party_name_;
		
		public void setup(TournamentEntryData in_entry_data)
		{
			for (int i = 0; i < in_entry_data.party.Length; i++) {
				if (in_entry_data.party[i].base_id > 0) {
					createMemberIcon(in_entry_data.party[i]);
				}
			}
			
			party_name_.text = in_entry_data.user_name;
		}
		
		private void createMemberIcon(BattleCharacterData in_character_data)
		{
			// position_idx is clamped to 0..5 and laid out as two columns of three rows. Even ids
			// sit at +x/2 and odd ids at -x/2, and row id/2 gives y = (1 - row) * icon_space_.y.
			// For example id 3 lands at (-x/2, 0) and id 4 at (x/2, -y).
			int id = Mathf.Clamp(in_character_data.position_idx, 0, 5);
			GameObject obj = GameObject.Instantiate (icon_prefab_)as GameObject;
			obj.transform.parent = icon_root_;
			obj.transform.localPosition =  new Vector3((id%2 == 0)? icon_space_.x/2 : -icon_space_.x/2, (1-id/2) * icon_space_.y,0);
			
			ListCharacterIcon character_icon = 
				obj.GetComponent<ListCharacterIcon>();
			
			CardData card_data = new CardData();
			card_data.base_id = in_character_data.base_id;
			card_data.level = in_character_data.lv;
			
			ListCharacterData character_data = new ListCharacterData();
			character_data.card_entity = new CardEntity(card_data);
			character_data.is_enable_collider = false;
			character_icon.setCharacterData(character_data);
			
			IconManager manager = GameSystem.instance.icon_manager;
			manager.addUpdateCallback(character_icon.loadCallback);
		}
	}
}

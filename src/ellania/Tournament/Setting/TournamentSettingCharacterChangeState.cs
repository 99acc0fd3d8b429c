/*
 * Drag-and-drop state that swaps two characters on the party field. While the mouse button is
 * held, a ghost copy follows the pointer. On release the nearest field slot receives the dragged
 * character, and the two slots trade models, ids, leader flag, order and AI; party data and the
 * windows are then rebuilt. The launcher stays off for the whole drag, and the ghost is destroyed
 * on exit.
 */
using System.Collections.Generic;
using ellania;
using HutongGames.PlayMaker;
using UnityEngine;

namespace ellania.Tournament.Setting
{
    [HutongGames.PlayMaker.ActionCategoryAttribute("Tournament.Setting")]
    public class TournamentSettingCharacterChangeState : FsmStateAction
    {
        GameObject	select_ghost_character_;
		Transform	ghost_transform_;
        Camera		field_camera_;

        public override void OnEnter()
        {
            select_ghost_character_ = Singleton<SettingMain>.instance.party_firld.select_ghost_character;
			ghost_transform_ = select_ghost_character_.transform;
            field_camera_ = Singleton<SettingMain>.instance.party_firld.field_camera;

			// The launcher stays disabled until OnExit turns it back on.
			Singleton<SettingMain>.instance.enableLauncher(false);
        }

        public override void OnUpdate()
        {
            if (Input.GetMouseButton(0))
            {
                if (!select_ghost_character_.activeSelf)
                {
                    select_ghost_character_.SetActive(true);
                }

                // The z value passed is the distance from the camera to the ghost, so the pointer
                // maps onto the ghost's own plane.
                Vector3 l_mouse_position = field_camera_.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ghost_transform_.position.z - field_camera_.transform.position.z ));
                // The ghost is drawn 40 units below the pointer, and its z is kept.
                ghost_transform_.position	= new Vector3(l_mouse_position.x, l_mouse_position.y - 40f, ghost_transform_.position.z);
            }
            else
            {
                Singleton<SettingMain>.instance.party_firld.select_sprite.color = Color.white;

                // Releasing the button ends the drag whether or not a target is found.
                GameObject l_target_character = _getTarget(ghost_transform_.position);
                if (l_target_character != null)
                {
                    _swap(Singleton<SettingMain>.instance.party_firld.select_character, l_target_character);
                }
                Finish();
            }
        }

        public override void OnExit()
        {
			// ボタンを有効化.
			Singleton<SettingMain>.instance.party_firld.setButtonEvent(true);
			
            // ゴースト削除.
			GameObject.Destroy(select_ghost_character_);
            // The reference is cleared so the field no longer points at the destroyed ghost.
            Singleton<SettingMain>.instance.party_firld.select_ghost_character = null;
			
			Singleton<SettingMain>.instance.enableLauncher(true);
        }
        private GameObject _getTarget(Vector3 in_release_point)
        {
            System.Collections.Generic.List<GameObject> l_character_list = Singleton<SettingMain>.instance.party_firld.characters_list;

			GameObject l_point_object = null;
			// Starting at 256 means only characters closer than 256 units can be picked. Example:
			// a release 100 units from one slot and 50 from another picks the second slot.
			float l_min_character_distance = 256f;
            foreach (GameObject go in l_character_list)
            {
				// Slots without a root child hold no character and are skipped.
				Transform l_character_transform = go.transform.FindChild("root");
				if(l_character_transform == null)	continue;
				
                float l_distance = Vector3.Distance(in_release_point, go.transform.position);
                if (l_distance < l_min_character_distance)
                {
					l_point_object = go; l_min_character_distance = l_distance;
                }
            }
			
			return l_point_object == null ? null : l_point_object;
        }

        private void _swap(GameObject l_base, GameObject l_target)
        {
            Transform l_base_character		= l_base.transform.FindChild("root").transform;
            Transform l_target_character	= l_target.transform.FindChild("root").transform;

			// The two root models trade parents and sit at their new parent's origin, so each
			// character moves to the other slot.
			l_base_character.parent		= l_target.transform;
            l_target_character.parent	= l_base.transform;
            l_base_character.localPosition		= new Vector3(0, 0, 0);
            l_target_character.localPosition	= new Vector3(0, 0, 0);
			
			FieldCharacter l_base_fc	= l_base.GetComponent<FieldCharacter>();
			FieldCharacter l_target_fc	= l_target.GetComponent<FieldCharacter>();
			
			long l_base_id		= l_base_fc.instance_id;
			long l_target_id	= l_target_fc.instance_id;
			l_base_fc.setInstanceId(l_target_id);
			l_target_fc.setInstanceId(l_base_id);
			
			bool l_base_leader		= l_base_fc.leader_flag;
			bool l_target_leader	= l_target_fc.leader_flag;
			l_base_fc.leader_flag		= l_target_leader;
			l_target_fc.leader_flag		= l_base_leader;
			// The leader flag follows the card, so the leader's id is set again after it moves to
			// the other slot.
			if(l_base_leader)	Singleton<SettingMain>.instance.party_firld.setLeaderInstance(l_base_id);
			if(l_target_leader)	Singleton<SettingMain>.instance.party_firld.setLeaderInstance(l_target_id);
			
			int l_base_order		= l_base_fc.order_index;
			int l_target_order		= l_target_fc.order_index;
			l_base_fc.setOrder(l_target_order);
			l_target_fc.setOrder(l_base_order);
			
			int l_base_ai	= l_base_fc.ai_index;
			int l_target_ai	= l_target_fc.ai_index;
			l_base_fc.setAI(l_target_ai);
			l_target_fc.setAI(l_base_ai);
			
			List<GameObject> l_chara_list = Singleton<SettingMain>.instance.party_firld.characters_list;
			// Party data is rewritten from the field list, so list index i is party slot i; AI is
			// stored as text.
			for(int i = 0; i < l_chara_list.Count; ++i )
			{
				FieldCharacter l_fc = l_chara_list[i].GetComponent<FieldCharacter>();
				
				Singleton<SettingMain>.instance.party_data.member[i]	= l_fc.instance_id;
				Singleton<SettingMain>.instance.party_data.order[i]		= l_fc.order_index;
				Singleton<SettingMain>.instance.party_data.ai[i]		= l_fc.ai_index.ToString();
			}
			
            CharactersWindowGroup l_characters_window_group = Singleton<SettingMain>.instance.characters_window_group;
			l_characters_window_group.setCharactersWindow(Singleton<SettingMain>.instance.party_data, true);
            // Cost is recomputed after the windows are rebuilt from the new party data.
            l_characters_window_group.setCost(l_characters_window_group.getCurrentCost(), Singleton<SettingMain>.instance.cost_max);
            Singleton<SettingMain>.instance.playSe("select");
        }
    }
}

/*
 * Lets the player drag a party character onto another slot to swap the two. While mouse button 0
 * is held, the ghost object follows the pointer in world space. On release, the nearest slot
 * closer than 256 units becomes the target; if there is one, the two root objects, instance ids
 * and leader flags are exchanged and the main party's member ids are rewritten. Exit re-enables
 * the party buttons, reapplies the event's ban rules and destroys the ghost.
 */
using System.Collections.Generic;
using UnityEngine;
using HutongGames.PlayMaker;
using ellania.Map;
using ellania.RaidBoss;

namespace ellania.RaidBoss {
    /// <summary>
    /// パーティキャラ入れ替えclass.
    /// </summary>
    [ActionCategory("RaidBoss/Party")]
    public class RaidPartyCharacterChangeState : FsmStateAction {
        private GameObject      select_ghost_character_;

        private Transform       ghost_transform_;

        private Camera          field_camera_;

        private RaidBossMain    raid_boss_;

        public override void OnEnter() {
            raid_boss_              = Singleton<RaidBossMain>.instance;

            select_ghost_character_ = raid_boss_.party.select_ghost_character;

            ghost_transform_        = select_ghost_character_.transform;

            field_camera_           = raid_boss_.party.field_camera;

            raid_boss_.party.setButtonEvent(false, false);
        }

        public override void OnUpdate() {
            if( Input.GetMouseButton(0) ) {

                if( select_ghost_character_.activeSelf == false ) {
                    select_ghost_character_.SetActive(true);
                }

                // The z value passed is the ghost's depth relative to the camera, so the converted
                // point lies on the ghost's own plane.
                Vector3 convert_position    = field_camera_.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, ghost_transform_.position.z - field_camera_.transform.position.z));

                // The ghost is placed 40 units below the pointer's world y and keeps its own z.
                ghost_transform_.position   = new Vector3(convert_position.x, convert_position.y - 40f, ghost_transform_.position.z);
            } else {
                raid_boss_.party.select_sprite.color    = Color.white;

                GameObject  target_object   = _getTarget(ghost_transform_.position);

                if( target_object != null ) {

                    _swap(raid_boss_.party.select_character, target_object);
                }

                Finish();
            }
        }

        public override void OnExit() {
            raid_boss_.party.setButtonEvent(true, false);

            raid_boss_.party.makeBan(
                raid_boss_.raid_event_data.event_info.limit_type,
                raid_boss_.raid_event_data.event_info.limit_select,
                raid_boss_.party.party_data_list[ raid_boss_.party.main_party_index ]     
            );

            // The ghost is destroyed and the party's reference is cleared on every exit, so each
            // drag needs a new select_ghost_character.
            UnityEngine.Object.Destroy(select_ghost_character_);
            raid_boss_.party.select_ghost_character = null;
        }

        /// <summary>
        /// Runs a linear search over characters_list and skips any object without a root child.
        /// Only a distance below the current best replaces it, starting from 256. For example,
        /// slots at 300 and 120 units give the 120 one, and if every slot is 256 or more away the
        /// result is null.
        /// </summary>
        private GameObject _getTarget(Vector3 in_release_point) {
            List<GameObject>    object_list         = raid_boss_.party.characters_list;
            GameObject          select_object       = null;
            float               nearest_distance    = 256f;

            foreach( GameObject char_object in object_list ) {
                Transform   character_transform = char_object.transform.FindChild("root");

                if( character_transform == null ) {
                    continue;
                }

                float   distance    = Vector3.Distance(in_release_point, char_object.transform.position);

                if( distance < nearest_distance ) {
                    select_object       = char_object;
                    nearest_distance    = distance;
                }
            }

            return select_object;
        }

        private void _swap(GameObject l_base, GameObject l_target) {
            Transform   base_chara_transform        = l_base.transform.FindChild("root").transform;
            Transform   target_chara_transform      = l_target.transform.FindChild("root").transform;

            // Each root moves under the other slot, and both get the local offset (0, -10, 0) so
            // they sit the same way inside their new parent.
            base_chara_transform.parent             = l_target.transform;
            target_chara_transform.parent           = l_base.transform;

            base_chara_transform.localPosition      = new Vector3(0f, -10f, 0f);
            target_chara_transform.localPosition    = new Vector3(0f, -10f, 0f);

            PartyCharacter  base_party_chara        = l_base.GetComponent<PartyCharacter>();
            PartyCharacter  target_party_chara      = l_target.GetComponent<PartyCharacter>();

            // The PartyCharacter components stay on the slot objects, so the ids and leader flags
            // are swapped between them to follow the moved roots.
            long    base_instance_id                    = base_party_chara.instance_id;
            long    target_instance_id                  = target_party_chara.instance_id;

            base_party_chara.instance_id                = target_instance_id;
            target_party_chara.instance_id              = base_instance_id;

            bool    base_leader                         = base_party_chara.leader_flag;
            bool    target_leader                       = target_party_chara.leader_flag;
            base_party_chara.leader_flag                = target_leader;
            target_party_chara.leader_flag              = base_leader;

            // The flags are read before the swap, so the leader keeps its own instance id wherever
            // it now sits.
            if ( base_leader ) {
                raid_boss_.party.setLeaderInstance(base_instance_id);
            }

            if ( target_leader ) {
                raid_boss_.party.setLeaderInstance(target_instance_id);
            }

            List<GameObject>    characters_object       = raid_boss_.party.characters_list;

            // For every slot by index, this resets the root collider centre to (-10, 45) and
            // writes the slot's id into member[i] of the main party. The member order then follows
            // characters_list, and member must be at least as long as that list.
            for( int i = 0; i < characters_object.Count; i++ ) {
                Transform   character_transform         = characters_object[i].transform.FindChild("root");

                BoxCollider2D   box_collider              = character_transform.GetComponent<BoxCollider2D>();

                box_collider.center                     = new Vector2(-10f, 45f);

                PartyCharacter  party_chara             = characters_object[i].GetComponent<PartyCharacter>();

                raid_boss_.party.party_data_list[raid_boss_.party.main_party_index].member[i]       = party_chara.instance_id;

                party_chara.setShadowEnable(true);
            }

            raid_boss_.party.setGuestMarker();

            raid_boss_.playSe("select");
        }

    } // RaidPartyCharacterChangeState
}

/*
 * Handles a drag that swaps two characters on the party field. While the mouse button or touch is
 * held, a ghost sprite follows the pointer. On release, the nearest party character in range
 * trades places with the selected one, swapping their models, instance ids and leader flags. The
 * main party's member array is then rewritten from the field's order, so the field and the party
 * data stay in step. The action finishes on the first frame the button is up.
 */
using UnityEngine;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using ellania;
using ellania.Map;

namespace ellania.Boss
{
	[HutongGames.PlayMaker.ActionCategory("Boss")]
	public class BossInfoPartyCharacterChange : ellania.State.ConnectionBaseState 
	{
		/// <summary>
		/// These three references are taken from map_party in OnEnter and are used on every
		/// OnUpdate.
		/// </summary>
		private GameObject select_ghost_character_;
		private Transform ghost_transform_;

		private Camera field_camera_;

		public override void OnEnter()
		{
			MapParty map_party_ =
				Singleton<BossInfoMain>.instance.party_menu.map_party;

			select_ghost_character_ = map_party_.select_ghost_character;

			ghost_transform_ = select_ghost_character_.transform;
			field_camera_ = map_party_.field_camera;
		}

		public override void OnUpdate() 
		{
			Vector3 touch_point;
			if(Input.GetMouseButton(0))
			{
				if(!select_ghost_character_.activeSelf){
					select_ghost_character_.SetActive(true);
				}

				// The depth passed is the ghost's z distance from the camera, so the world point
				// lands in the ghost's own plane. The ghost is then drawn 40 units below the
				// pointer and keeps its z.
				touch_point = field_camera_.ScreenToWorldPoint(
					new Vector3(Input.mousePosition.x,
					            Input.mousePosition.y,
					            ghost_transform_.position.z - field_camera_.transform.position.z));

				
				ghost_transform_.position = new Vector3(
					touch_point.x,
					touch_point.y - (40.0f),
				    ghost_transform_.position.z);
				                                        
			}
			else
			{
				MapParty map_party_ =
					Singleton<BossInfoMain>.instance.party_menu.map_party;

				map_party_.select_sprite.color = Color.white;

				// The target search uses the ghost's last position, so the release point is where
				// the ghost was last drawn and not the raw pointer.
				GameObject target_character = _getTarget(ghost_transform_.position);

				if(target_character != null)
				{
					_swap(map_party_.select_character, target_character);
				}

				select_ghost_character_.SetActive(false);
				Finish();
			}
		}

		// ターゲットとなるオブジェクト（パーティーキャラクター）の取得
		// ・一定距離以内のもの
		private GameObject _getTarget(Vector3 in_release_point)
		{
			MapParty map_party_ =
				Singleton<BossInfoMain>.instance.party_menu.map_party;

			List<GameObject> target_list = map_party_.characters_list;

			GameObject target_character = null;
			// Only characters strictly closer than 256 units qualify; the nearest wins, and a tie
			// keeps the earlier one. The distance is measured to each character object's own
			// position, but a character without a "root" child is skipped. Example: at 100 and 80
			// units the second is chosen; at exactly 256, neither is.
			float min_distance = 256.0f;

			foreach(GameObject target in target_list)
			{
				Transform target_position = target.transform.FindChild("root");
				if(target_position == null) continue; // 未登録の場合、無視

				float distance = Vector3.Distance(in_release_point, target.transform.position);
				if(distance < min_distance)
				{
					// ターゲット候補更新
					target_character = target;
					min_distance = distance;
				}
			}
			return target_character;
		}

		private void _swap(GameObject l_base, GameObject l_target)
		{
			MapParty map_party_ =
				Singleton<BossInfoMain>.instance.party_menu.map_party;

			// Each slot keeps its object and position while the "root" models trade parents and
			// are re-seated at (0,-10,0), so the characters appear to change places.
			Transform base_position = l_base.transform.FindChild("root").transform;
			Transform target_position = l_target.transform.FindChild("root").transform;

			base_position.parent = l_target.transform;
			target_position.parent = l_base.transform;

			base_position.localPosition = new Vector3(0.0f, -10.0f, 0.0f);
			target_position.localPosition = new Vector3(0.0f, -10.0f, 0.0f);

			PartyCharacter p_base;
			PartyCharacter p_target;
			p_base = l_base.GetComponent<PartyCharacter>();
			p_target = l_target.GetComponent<PartyCharacter>();

			long instance_id_base = p_base.instance_id;
			long instance_id_target = p_target.instance_id;

			p_base.instance_id = instance_id_target;
			p_target.instance_id = instance_id_base;

			bool leader_flag_base = p_base.leader_flag;
			bool leader_flag_target = p_target.leader_flag;
			
			p_base.leader_flag = leader_flag_target;
			p_target.leader_flag = leader_flag_base;

			// The leader flags moved with the swap, so the leader is set again by its original
			// instance id. If base (id 5) was the leader and target is 9, base's slot now holds 9
			// and setLeaderInstance(5) follows the character into the target slot.
			if(leader_flag_base)
			{
				map_party_.setLeaderInstance(instance_id_base);
			}
			if(leader_flag_target)
			{
				map_party_.setLeaderInstance(instance_id_target);
			}

			List<GameObject> characters_list = map_party_.characters_list;
			// Index i of characters_list is written to member[i], so the list order must match the
			// party's slot order. Every entry here needs a "root" child with a BoxCollider2D.
			for(int i = 0; i < characters_list.Count; i++)
			{
				Transform root = characters_list[i].transform.FindChild("root");
				BoxCollider2D collider = root.GetComponent<BoxCollider2D>();
				collider.center = new Vector2(-10.0f, 45.0f);

				PartyCharacter character = characters_list[i].GetComponent<PartyCharacter>();
				map_party_.party_data_list[map_party_.main_party_index].member[i] = character.instance_id;

				character.setShadowEnable(true); // 有効化
			}
			map_party_.setGuestMarker();

			Singleton<BossInfoMain>.instance.playSe("select");
		}
	}
}

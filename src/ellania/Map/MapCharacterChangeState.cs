/*
 * Drives the drag-and-drop swap of two characters on the party field. On entry it caches the ghost
 * sprite, its transform and the field camera from the map party. While the primary mouse button is
 * held, the ghost follows the pointer. On release, the nearest character slot becomes the drop
 * target and the two slots exchange their visuals, ids and leader flag. The main party's member
 * array is then rewritten from the slot order. On exit the ghost object is destroyed and its
 * reference on the map party is cleared, so each drag needs a fresh ghost.
 */
namespace ellania.Map {
	/// <summary>
	/// パーティ画面 キャラクタ配置交換.
	/// </summary>
	[HutongGames.PlayMaker.ActionCategory("Map")] 
	public class MapCharacterChangeState : HutongGames.PlayMaker.FsmStateAction {
		private UnityEngine.GameObject select_ghost_character_;
		private UnityEngine.Transform ghost_transform_;
		private UnityEngine.Camera field_camera_;
		/// <summary>
		/// コンストラクタ.
		/// </summary>
		public MapCharacterChangeState() {
		}
		
		/// <summary>
		/// Caches the ghost and camera once per drag, because OnUpdate reads them every frame.
		/// </summary>
		public override void OnEnter()
		{
			select_ghost_character_ = MapMain.instance.map_party.select_ghost_character;
			ghost_transform_ = select_ghost_character_.transform;
			field_camera_ = MapMain.instance.map_party.field_camera;
		}
		
		public override void OnUpdate()
		{
			// Button held means the drag is still going; any frame with the button up ends it at
			// once, so no drop happens mid-drag.
			if (UnityEngine.Input.GetMouseButton(0)) {
				if (!select_ghost_character_.activeSelf) {
					select_ghost_character_.SetActive(true);
				}
				// The z passed to ScreenToWorldPoint is the ghost's depth minus the camera's, so
				// the converted point lies on the ghost's own plane rather than at the camera.
				UnityEngine.Vector3 mouse_position = field_camera_.ScreenToWorldPoint(new UnityEngine.Vector3(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y, ghost_transform_.position.z - field_camera_.transform.position.z));
				// The -40 keeps the ghost below the pointer. Only x and y follow the mouse; the
				// ghost keeps its original z.
				ghost_transform_.position = new UnityEngine.Vector3(mouse_position.x, mouse_position.y-40, ghost_transform_.position.z);
			} else {
				// Restores the selected slot's sprite tint before the drop is resolved, whether or
				// not a target is found.
				MapMain.instance.map_party.select_sprite.color = UnityEngine.Color.white;
				UnityEngine.GameObject target = _getTarget(ghost_transform_.position);
				if (target != null) {
					_swap(MapMain.instance.map_party.select_character, target);
				}
				Finish();
			}
		}
		
		public override void OnExit()
		{
			UnityEngine.Object.Destroy(select_ghost_character_);
			MapMain.instance.map_party.select_ghost_character = null;
		}
		
		/// <summary>
		/// Finds the slot closest to the release point, measured against the slot's own position,
		/// not its "root" child. Slots without a "root" child are skipped. Only slots closer than
		/// 256 units count: with slots at 300 and 90 units it returns the one at 90, and with none
		/// under 256 it returns null, so no swap happens.
		/// </summary>
		private UnityEngine.GameObject _getTarget(UnityEngine.Vector3 in_release_point) {
			System.Collections.Generic.List<UnityEngine.GameObject> parties = MapMain.instance.map_party.characters_list;
			UnityEngine.GameObject result = null;
			float min_distance = 256;
			foreach (UnityEngine.GameObject party in parties) {
				UnityEngine.Transform party_root_transform = party.transform.FindChild("root");
				if (party_root_transform == null) {continue;}
				float distance = UnityEngine.Vector3.Distance(in_release_point, party.transform.position);
				if (distance < min_distance) {
					result = party;
					min_distance = distance;
				}
			}
			return result;
		}
		
		private void _swap(UnityEngine.GameObject l_base, UnityEngine.GameObject l_target) {
			// Moves each slot's "root" child under the other slot, so the visuals trade places
			// while the slot objects stay put.
			UnityEngine.Transform l_base_root_transform = l_base.transform.FindChild("root").transform;
			UnityEngine.Transform l_target_root_transform = l_target.transform.FindChild("root").transform;

			l_base_root_transform.parent = l_target.transform;
			l_target_root_transform.parent = l_base.transform;

			// Both roots get the same local offset, so each one sits the same way under its new
			// parent.
			l_base_root_transform.localPosition = new UnityEngine.Vector3(0, -10, 0);
			l_target_root_transform.localPosition =  new UnityEngine.Vector3(0, -10, 0);

			PartyCharacter l_base_lp = l_base.GetComponent<PartyCharacter>();
			PartyCharacter l_target_lp = l_target.GetComponent<PartyCharacter>();

			long l_base_instance_id = l_base_lp.instance_id;
			long l_target_instance_id = l_target_lp.instance_id;
			l_base_lp.instance_id = l_target_instance_id;
			l_target_lp.instance_id = l_base_instance_id;

			bool l_base_leader_flag = l_base_lp.leader_flag;
			bool l_target_leader_flag = l_target_lp.leader_flag;
			l_base_lp.leader_flag = l_target_leader_flag;
			l_target_lp.leader_flag = l_base_leader_flag;

			// The leader flag has moved to the other slot, but the leader instance id passed here
			// is the leader's own id. The leader therefore stays the same character, only in a new
			// slot.
			if (l_base_leader_flag) {
				MapMain.instance.map_party.setLeaderInstance(l_base_instance_id);
			}
			if (l_target_leader_flag) {
				MapMain.instance.map_party.setLeaderInstance(l_target_instance_id);
			}
			
			System.Collections.Generic.List<UnityEngine.GameObject> parties = MapMain.instance.map_party.characters_list;

			// Every entry must have a "root" child here, unlike in _getTarget. Index i of
			// characters_list is written to member[i] of the main party, so the list order defines
			// the saved member order.
			for (int i=0; i<parties.Count; i++) {
				UnityEngine.Transform root_transform = parties[i].transform.FindChild("root");
				UnityEngine.BoxCollider2D boxcollider = root_transform.GetComponent<UnityEngine.BoxCollider2D>();
				boxcollider.center = new UnityEngine.Vector2(-10, 45);
				PartyCharacter lp = parties[i].GetComponent<PartyCharacter>();
				MapMain.instance.map_party.party_data_list[MapMain.instance.map_party.main_party_index].member[i] = lp.instance_id;
				lp.setShadowEnable(true);
			}

			MapMain.instance.map_party.setGuestMarker();

			MapMain.instance.playSe("select");
		}
	}
}

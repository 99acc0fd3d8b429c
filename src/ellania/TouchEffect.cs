/*
 * On each press of the primary mouse button, spawns a pooled copy of master_object_ at the
 * pointer's world position and despawns it after 1.5 seconds; touch_camera must be set before the
 * first press.
 */
using UnityEngine;
using PathologicalGames;

namespace ellania
{
	public class TouchEffect : MonoBehaviour
	{
		[SerializeField]
		private Transform			master_object_;
		private SpawnPool			spawn_pool_;

		public tk2dCamera			touch_camera { get; set; }

		// Use this for initialization
		void Start ()
		{
			spawn_pool_ = PoolManager.Pools.Create("TouchEffect");
			spawn_pool_.gameObject.transform.parent = gameObject.transform;
			
			spawn_pool_.CreatePrefabPool(new PrefabPool(master_object_));
		}
	
		// Update is called once per frame
		void Update ()
		{
			if (Input.GetMouseButtonDown(0))
			{
				Transform l_trans = spawn_pool_.Spawn(master_object_.name);
				var l_position = touch_camera.camera.ScreenToWorldPoint(Input.mousePosition);
				// The depth is fixed at -30 whatever z the camera conversion returned.
				l_trans.position = new Vector3(l_position.x, l_position.y, -30);
				spawn_pool_.Despawn(l_trans, 1.5f);
			}
		}
	}
}

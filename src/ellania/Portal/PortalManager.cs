/*
 * Keeps the header and launcher alive across scene loads, each as a single pooled instance. Awake
 * marks the manager persistent, creates the pool under this object and registers both prefabs.
 * Init spawns both, or reactivates existing instances under their anchors; Exit hides and returns
 * them to the pool. Scenes such as training call Exit to clear the portal UI.
 */
using UnityEngine;
using PathologicalGames;

namespace ellania.Portal {
	public class PortalManager : MonoBehaviour {
		public const string PortalPoolName = "PortalMan";

		[SerializeField]
		private Transform _header_ctrl_prefab;
		[SerializeField]
		private Transform _launcher_ctrl_prefab;
		[SerializeField]
		private Transform _upper_center;
		[SerializeField]
		private Transform _lower_center;
		
		private SpawnPool _spawn_pool;
		
		public HeaderController _header_ctrl {
			get;
			private set;
		}
		
		public LauncherController _launcher_ctrl {
			get;
			private set;
		}
		
		public void Init() {
			_SetHeaderEnable(true);
			_SetLauncherEnable(true);
		}
		
		public void Exit() {
			_SetHeaderEnable(false);
			_SetLauncherEnable(false);
		}
		
		void Awake () {
			DontDestroyOnLoad (this);
			_CreatePool();
			_SetPrefabPool(_header_ctrl_prefab);
			_SetPrefabPool(_launcher_ctrl_prefab);
		}
		
		void OnDestroy () {
			_header_ctrl = null;
			_launcher_ctrl = null;
			_spawn_pool.DespawnAll();
			_spawn_pool = null;
		}
		
		/// <summary>
		/// ポータルのプールを作る
		/// </summary>
		private void _CreatePool() {
			_spawn_pool = PoolManager.Pools.Create(PortalPoolName, this.gameObject);
		}
		
		/// <summary>
		/// プレファブプールのセットアップ
		/// </summary>
		/// <param name="_launcher_ctrl_prefab">プレファブのオブジェクト</param>
		private void _SetPrefabPool(Transform _launcher_ctrl_prefab) {
			var l_pref_pool = new PrefabPool(_launcher_ctrl_prefab);
			// One instance at most per prefab, none preloaded, so the first Init creates it and
			// later Init calls reuse it.
			l_pref_pool.limitAmount = 1;
			l_pref_pool.limitInstances = true;
			l_pref_pool.preloadAmount = 0;
			_spawn_pool.CreatePrefabPool( l_pref_pool );
		}
		
		/// <summary>
		/// 指定したオブジェクトをスポーンする
		/// </summary>
		private Transform _Spawn(Transform in_prefab, Transform in_root) {
			var l_newT = _spawn_pool.Spawn ( in_prefab, Vector3.zero, Quaternion.identity, in_root);
			// Resets the local position after parenting so the instance sits exactly on its
			// anchor.
			l_newT.localPosition = Vector3.zero;
			return l_newT;
		}
		
		/// <summary>
		/// 指定したオブジェクトをプールに返しておく
		/// </summary>
		private void _Despawn(Transform in_instance) {
			// Deactivates first, then despawns only while the pool still counts it spawned, so
			// calling Exit twice does no harm.
			in_instance.gameObject.SetActive(false);
			if(_spawn_pool.IsSpawned(in_instance)) {
				_spawn_pool.Despawn( in_instance );
			}
		}
		
		private void _SetHeaderEnable(bool in_enabled) {
			if(in_enabled) {
				// A new instance is spawned when none is cached or the cached one has gone back to
				// the pool; otherwise the existing one is just reactivated.
				if(_header_ctrl == null || !_spawn_pool.IsSpawned(_header_ctrl.transform)) {
					_header_ctrl  = _Spawn(_header_ctrl_prefab, _upper_center).GetComponent<HeaderController>();
				} else {
					_header_ctrl.gameObject.SetActive( true );
				}
			} else {
				if( _header_ctrl != null ) {
					_Despawn( _header_ctrl.transform );
				}
			}
		}
		
		private void _SetLauncherEnable(bool in_enabled) {
			if(in_enabled) {
				if( _launcher_ctrl == null || !_spawn_pool.IsSpawned(_launcher_ctrl.transform) ) {
					_launcher_ctrl  = _Spawn(_launcher_ctrl_prefab, _lower_center).GetComponent<LauncherController>();
				} else {
					_launcher_ctrl.gameObject.SetActive( true );
				}
			} else {
				if(_launcher_ctrl != null ) {
					_Despawn( _launcher_ctrl.transform );
				}
			}
		}
	}
}

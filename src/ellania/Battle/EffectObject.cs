/*
 * Controls a spawned visual effect built from the particle systems, legacy Animation components,
 * Animators and mesh filters anywhere under this object. CacheEffectComponents walks the hierarchy
 * once and stores those components in index-aligned arrays. Play, Stop and Pause then apply one
 * action per component kind through __InvokeEffectAction. While playing, Update polls the
 * components and raises on_end once nothing is still running. The color setter and SetScale read
 * the same cached arrays, so caching must come before any of these calls.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace ellania.Battle {
	public class EffectObject : MonoBehaviour {
		bool __is_playing = false;
		public bool is_playing { get { return __is_playing; } }
		bool __is_paused = false;
		public bool is_paused { get { return __is_paused; } }

		public event Action<EffectObject> on_end;
		public event Action<EffectObject> on_stop;

		/// <summary>
		/// Set by the first CacheEffectComponents call so the hierarchy walk runs once;
		/// ForceCacheEffectComponents clears it to walk again.
		/// </summary>
		bool __cached = false;

		Transform __this_transform;

		ParticleSystem[]	__particle_systems;
		Animation[]			__animations;
		Animator[]			__animators;
		/// <summary>
		/// True when no particle system, Animation or Animator was found; Update then never checks
		/// for an end, so on_end is never raised.
		/// </summary>
		bool __no_animation;

		/// <summary>
		/// Baselines per particle system, at the same index as __particle_systems. SetScale
		/// multiplies these rather than the live values, so scaling doesn't compound: a start size
		/// of 2 becomes 1 after SetScale(0.5) and 4 after a later SetScale(2).
		/// </summary>
		float[]	__particle_system_start_size;
		float[]	__particle_system_start_speed;

		MeshFilter[]	__mesh_filters;
		/// <summary>
		/// Parallel to __mesh_filters and null until a color is first set. The original shared
		/// meshes are kept to restore the filters and as source colors in multiply mode, while
		/// __meshes holds the per-object copies that get recolored.
		/// </summary>
		Mesh[]			__original_meshes;
		Mesh[]			__meshes;

		/// <summary>
		/// When true, a new color multiplies each vertex's original color instead of replacing it.
		/// </summary>
		bool			__color_mul_original;

		[SerializeField] bool __destroy_on_end = false;
		public bool destroy_on_end {
			get { return __destroy_on_end; }
			set { __destroy_on_end = value; }
		}
		[SerializeField] bool __destroy_on_stop = false;
		public bool destroy_on_stop {
			get { return __destroy_on_stop; }
			set { __destroy_on_stop = value; }
		}

		public Color color { set { __SetColor(value); } }
		public bool color_mul_original { get { return __color_mul_original; } set { __color_mul_original = value; } }

		public void Play() {
			__InvokeEffectAction(
				__PlayParticleSystem,
				__PlayAnimation,
				__PlayAnimator
			);
			__is_playing = true;
			__is_paused = false;
		}
		void __PlayParticleSystem(ParticleSystem particle_system) {
			particle_system.Play(false);
		}
		/// <summary>
		/// The rewind to time 0 is skipped when resuming from Pause.
		/// </summary>
		void __PlayAnimation(Animation animation) {
			if (!__is_paused) {
				foreach (AnimationState status in animation) {
					status.time = 0.0f;
				}
			}
			animation.Play();
		}
		/// <summary>
		/// Animators are never restarted here; playback is only frozen by speed 0 and released by
		/// speed 1.
		/// </summary>
		void __PlayAnimator(Animator animator) {
			animator.speed = 1.0f;
		}

		public void Stop() {
			__InvokeEffectAction(
				__StopParticleSystem,
				__StopAnimation,
				__StopAnimator
			);
			// on_stop is raised on every Stop call, playing or not, and before the destroy
			// request.
			if (on_stop != null) {
				on_stop(this);
			}
			if (__destroy_on_stop) {
				Destroy(gameObject);
			}
			__is_playing = false;
			__is_paused = false;
		}
		void __StopParticleSystem(ParticleSystem particle_system) {
			particle_system.Stop(false);
		}
		void __StopAnimation(Animation animation) {
			animation.Stop();
		}
		void __StopAnimator(Animator animator) {
			animator.speed = 0.0f;
		}

		public void Pause() {
			if (__is_playing) {
				__InvokeEffectAction(
					__PauseParticleSystem,
					__PauseAnimation,
					__PauseAnimator
				);
				__is_playing = false;
				__is_paused = true;
			}
		}
		void __PauseParticleSystem(ParticleSystem particle_system) {
			particle_system.Pause(false);
		}
		void __PauseAnimation(Animation animation) {
			animation.Stop();
		}
		void __PauseAnimator(Animator animator) {
			animator.speed = 0.0f;
		}

		/// <summary>
		/// Scales uniformly. With x_flip, it also turns the object 180 degrees around Y and writes
		/// -1 into local z scale, so scale 2 with flip gives (2, 2, -1). Particle start size and
		/// speed are rescaled from their cached baselines.
		/// </summary>
		public void SetScale(float scale, bool x_flip) {
			Vector3 scale_vector = Vector3.one * scale;
			if (x_flip) {
				__this_transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
				scale_vector.z = -1.0f;
				__this_transform.localScale = scale_vector;
			}
			else {
				__this_transform.localRotation = Quaternion.identity;
				__this_transform.localScale = scale_vector;
			}
			for (int i = 0; i < __particle_systems.Length; i++) {
				__particle_systems[i].startSize = __particle_system_start_size[i] * scale;
				__particle_systems[i].startSpeed = __particle_system_start_speed[i] * scale;
			}
		}

		void Update() {
			if (!__cached || __no_animation) {
				return;
			}
			if (__is_playing) {
				bool is_playing = __IsPlayingComponents();
				if (!is_playing) {
					// Clearing the flag before raising on_end makes the end fire once per play.
					__is_playing = false;
					if (on_end != null) {
						on_end(this);
					}
					if (__destroy_on_end) {
						Destroy(gameObject);
					}
				}
			}
		}

		void OnDestroy() {
			__FinalizeMesh();
		}

		public void CacheEffectComponents() {
			if (__cached == false) {
				__cached = true;

				// Restores and frees any recolored mesh copies before the filter list is rebuilt,
				// since copies are matched to filters by index.
				__FinalizeMesh();

				__this_transform = transform;

				var particle_systems = new List<ParticleSystem>();
				var animations = new List<Animation>();
				var animators = new List<Animator>();
				var mesh_filters = new List<MeshFilter>();
				__EnumerateEffectComponents(transform, particle_systems, animations, animators, mesh_filters);
				__particle_systems = particle_systems.ToArray();
				__animations = animations.ToArray();
				__animators = animators.ToArray();
				__mesh_filters = mesh_filters.ToArray();

				__particle_system_start_size = new float[__particle_systems.Length];
				__particle_system_start_speed = new float[__particle_systems.Length];
				for (int i = 0; i < __particle_systems.Length; i++) {
					__particle_system_start_size[i] = __particle_systems[i].startSize;
					__particle_system_start_speed[i] = __particle_systems[i].startSpeed;
				}

				__no_animation = ((__particle_systems.Length <= 0) && (__animations.Length <= 0) && !(__animators.Length > 0));
			}
		}
		public void ForceCacheEffectComponents() {
			__cached = false;
			CacheEffectComponents();
		}

		/// <summary>
		/// Depth-first, parent before children, so array order follows the hierarchy. It also ORs
		/// in whether each component starts on its own (playOnAwake, playAutomatically); any
		/// Animator marks the effect as playing.
		/// </summary>
		void __EnumerateEffectComponents(
            Transform trans,
            List<ParticleSystem> particle_system_list,
            List<Animation> animation_list,
            List<Animator> animator_list,
            List<MeshFilter> mesh_filter_list
        ) {
			var component_particle_system = trans.particleSystem;
			if (component_particle_system != null) {
				particle_system_list.Add(component_particle_system);
				__is_playing |= component_particle_system.playOnAwake;
			}
			var component_animation = trans.animation;
			if (component_animation != null) {
				animation_list.Add(component_animation);
				__is_playing |= component_animation.playAutomatically;
			}
			var component_animator = trans.GetComponent<Animator>();
			if (component_animator != null) {
				animator_list.Add(component_animator);
				__is_playing = true;
			}
			var component_mesh = trans.GetComponent<MeshFilter>();
			if (component_mesh != null) {
				mesh_filter_list.Add(component_mesh);
			}
			foreach (Transform child in trans) {
				__EnumerateEffectComponents(child, particle_system_list, animation_list, animator_list, mesh_filter_list);
			}
		}
		/// <summary>
		/// Applies each action to every cached component of its kind: particle systems, then
		/// Animations, then Animators. A null action skips that kind.
		/// </summary>
		void __InvokeEffectAction(
			Action<ParticleSystem> ps_action,
			Action<Animation> animation_action,
			Action<Animator> animator_action
		) {
			if (ps_action != null) {
				for (int i = 0; i < __particle_systems.Length; i++) {
					ps_action(__particle_systems[i]);
				}
			}
			if (animation_action != null) {
				for (int i = 0; i < __animations.Length; i++) {
					animation_action(__animations[i]);
				}
			}
			if (animator_action != null) {
				for (int i = 0; i < __animators.Length; i++) {
					animator_action(__animators[i]);
				}
			}
		}

		/// <summary>
		/// Runs once until __FinalizeMesh clears __meshes. Each filter with a shared mesh gets its
		/// own copy, so recoloring touches only this object; filters without a mesh keep a null
		/// entry that later loops skip.
		/// </summary>
		void __InitializeMesh() {
			if (__meshes == null) {
				if (__mesh_filters.Length > 0) {
					int size = __mesh_filters.Length;
					__original_meshes = new Mesh[size];
					__meshes = new Mesh[size];
					for (int i = 0; i < size; i++) {
						var mf = __mesh_filters[i];
						__original_meshes[i] = mf.sharedMesh;
						if (__original_meshes[i] != null) {
							__meshes[i] = Instantiate(__original_meshes[i]) as Mesh;
							mf.mesh = __meshes[i];
						}
					}
				}
			}
		}

		void __FinalizeMesh() {
			if (__meshes != null) {
				for (int i = 0; i < __meshes.Length; i++) {
					if (__meshes[i] != null) {
						__mesh_filters[i].mesh = __original_meshes[i];
						Destroy(__meshes[i]);
					}
				}
				__original_meshes = null;
				__meshes = null;
			}
		}

		/// <summary>
		/// A particle system counts as running while emitting or while any particle is alive. An
		/// Animator counts until its layer 0 state is non-looping with normalizedTime at least 1,
		/// so a looping state keeps the effect playing and on_end never fires.
		/// </summary>
		bool __IsPlayingComponents() {
			// パーティクルシステムの再生終了を判定
			for (int i = 0; i < __particle_systems.Length; i++) {
				var particle_system = __particle_systems[i];
				if (particle_system.isPlaying || particle_system.particleCount > 0) {
					return true;
				}
			}
			// アニメーション再生終了を判定
			for (int i = 0; i < __animations.Length; i++) {
				var animation = __animations[i];
				if (animation.isPlaying) {
					return true;
				}
			}
			// モーションアニメータ再生終了を判定
			for (int i = 0; i < __animators.Length; i++) {
				var animator = __animators[i];
				var animator_state_info = animator.GetCurrentAnimatorStateInfo(0);
				if (animator_state_info.loop || (animator_state_info.normalizedTime < 1.0f)) {
					return true;
				}
			}
			return false;
		}

		void __SetColor(Color color) {
			for (int i = 0; i < __particle_systems.Length; i++) {
				var particle_system = __particle_systems[i];
				particle_system.startColor = color;
			}

			__InitializeMesh();
			if (__meshes != null) {
				Color32 color32 = color;
				for (int i = 0; i < __meshes.Length; i++) {
					var mesh = __meshes[i];
					if (mesh != null) {
						var colors = mesh.colors32;
						if (!__color_mul_original || (__original_meshes[i] == null)) {
							for (int j = 0; j < colors.Length; j++) {
								colors[j] = color32;
							}
						}
						else {
							var original_colors = __original_meshes[i].colors32;
							for (int j = 0; j < colors.Length; j++) {
								var ocolor = original_colors[j];
								// Channel-wise product scaled back to 0–255 with integer division,
								// rounding down: original red 200 under color red 128 gives
								// 200*128/255 = 100.
								colors[j] = new Color32(
									(byte)((ocolor.r * color32.r) / 255),
									(byte)((ocolor.g * color32.g) / 255),
									(byte)((ocolor.b * color32.b) / 255),
									(byte)((ocolor.a * color32.a) / 255)
								);
							}
						}
						mesh.colors32 = colors;
					}
				}
			}
		}
	}
}

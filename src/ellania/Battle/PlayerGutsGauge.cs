/*
 * Shows the party's guts as a main gauge with a reserve overlay, a number and a rate animation,
 * plus a draggable icon that triggers the party skill. Initialize caches the icon's components and
 * must run first. Set binds to a party's change events and refreshes at once. reserve_cost marks
 * guts about to be spent: the main gauge and number drop by it while the reserve gauge keeps the
 * full amount. Dragging the icon near its top limit fires on_skill_start, after which
 * StartSkillStartCoroutine plays the launch animation and calls back.
 */
using UnityEngine;
using System.Collections;

namespace ellania.Battle
{
	public class PlayerGutsGauge : MonoBehaviour
	{
		public tk2dUIItem button_ui_item { get { return this.icon_ui_item_; } }
		public event System.Action on_skill_start;
		public Transform jyara_jyara_target { get { return this.jyara_jyara_target_; } }
		public event System.Action on_change_reserve_cost;
		
		public int reserve_cost {
			get { return this.reserve_cost_; }
			set { this.SetReserveCost(value); }
		}

		/// <summary>
		/// Must run before Set, SetIconActive or ResetIconState, since these use the components
		/// cached here.
		/// </summary>
		public void Initialize()
		{
			this.icon_ui_item_ = this.icon_.GetComponent<tk2dUIItem>();
			this.icon_draggable_ = this.icon_.GetComponent<UIDraggable>();
			this.icon_draggable_.on_start_dragging += this.OnIconStartDragging;
			this.icon_draggable_.on_end_dragging += this.OnIconEndDragging;
			this.icon_collider_ = this.icon_.GetComponent<BoxCollider2D>();
			
			this.icon_skill_effect_object_ = this.icon_skill_effect_.gameObject.AddComponent<EffectObject>();
			this.icon_skill_effect_object_.CacheEffectComponents();
			this.guts_gauge_animation_.Initalize();
			this.linked_level_.SetDirect(0);
			this.ResetIconState();
			this.SetIconActive(false);
		}

		/// <summary>
		/// Unsubscribes from the previous party, refreshes from the new one, then subscribes.
		/// Passing null detaches the gauge, and passing the same party again simply rebinds it.
		/// </summary>
		public void Set(Party party)
		{
			if (this.party_ != null) {
				this.party_.on_change_max_guts -= this.OnChangeMaxGuts;
				this.party_.on_change_guts -= this.OnChangeGuts;
				this.party_.on_change_linked_level -= this.OnChangeLinkedLevel;
			}
			this.party_ = party;
			if (this.party_ != null) {
				this.OnChangeMaxGuts();
				this.OnChangeGuts();
				this.OnChangeLinkedLevel();
				this.party_.on_change_max_guts += this.OnChangeMaxGuts;
				this.party_.on_change_guts += this.OnChangeGuts;
				this.party_.on_change_linked_level += this.OnChangeLinkedLevel;
			}
		}
		
		/// <summary>
		/// Needs a party from Set. The icon is active when any character that has not acted can use
		/// its skill. The sound plays only on an inactive-to-active change.
		/// </summary>
		public void CheckIconActive()
		{
			int guts = this.party_.guts;
			bool active = false;
			foreach (Character character in this.party_.characters) {
				if (character.CanUseSkill(guts) && !character.acted) {
					active = true;
					break;
				}
			}
			if (!this.last_check_button_active_ && active) {
				BattleScene.instance.PlaySe("battle_caltavanrush_ok");
			}
			this.last_check_button_active_ = active;
			this.SetIconActive(active);
		}
		
		public void SetIconActive(bool active)
		{
			this.icon_.spriteId = this.icon_.GetSpriteIdByName(active ? this.icon_active_sprite_name_ : this.icon_inactive_sprite_name_);
			
			this.icon_collider_.enabled = active;
			// Deactivating snaps the icon back to y 0 and ends any drag in progress.
			if (!active) {
				this.icon_.transform.localPosition = new Vector3(this.icon_.transform.localPosition.x, 0f, this.icon_.transform.localPosition.z);
				this.icon_draggable_.Exit();
			}
			
			this.tap_effect_object_.SetActive(active);
		}

		public void ResetIconState()
		{
			this.icon_.transform.localPosition = new Vector3(this.icon_.transform.localPosition.x, 0f, this.icon_.transform.localPosition.z);
			this.icon_.color = new Color(1f, 1f, 1f, 1f);
			this.icon_collider_.enabled = true;
			
			this.linked_level_.gameObject.SetActive(true);
		}
		
		public void StartSkillStartCoroutine(System.Action on_end, System.Action on_flash)
		{
			this.StartCoroutine(this.SkillStartCoroutine(on_end, on_flash));
		}

		/// <summary>
		/// With 10 guts and a reserve of 3, the main gauge shows 7, the reserve gauge 10 and the
		/// number 7. A reserve of 0 or less hides the reserve gauge. The rate uses the full guts,
		/// so 10 of 20 gives 0.5, and a max of 0 gives 0 instead of dividing by zero.
		/// </summary>
		private void UpdateGuts()
		{
			int true_value = this.party_.guts;
			int max = this.party_.max_guts;
			if (this.reserve_cost_ <= 0) {
				this.main_gauge_.now = true_value;
				this.reserve_gauge_.gameObject.SetActive(false);
			}
			else {
				this.main_gauge_.now = true_value - this.reserve_cost_;
				this.reserve_gauge_.gameObject.SetActive(true);
				this.reserve_gauge_.now = true_value;
			}

			this.number_.number = true_value - this.reserve_cost_;
			this.guts_gauge_animation_.SetRate((max > 0) ? ((float)true_value / (float)max) : 0f);
		}
		
		private void SetReserveCost(int value)
		{
			// The event fires only on an actual change of value.
			if (this.reserve_cost_ != value) {
				this.reserve_cost_ = value;
				this.UpdateGuts();
				if (this.on_change_reserve_cost != null) {
					this.on_change_reserve_cost();
				}
			}
		}

		private void OnChangeMaxGuts()
		{
			this.main_gauge_.max = this.party_.max_guts;
			// Keeps both gauges on the same scale so the reserve lines up with the main gauge.
			this.reserve_gauge_.max = this.main_gauge_.max;
		}
		
		private void OnChangeGuts()
		{
			this.UpdateGuts();
		}
		
		private void OnChangeLinkedLevel()
		{
			this.linked_level_.Set(this.party_.linked_level);
		}
		
		private void OnIconStartDragging()
		{
			this.tap_effect_object_.SetActive(false);
			this.linked_level_.gameObject.SetActive(false);
			this.slide_effect_object_.SetActive(true);
		}

		private void OnIconEndDragging()
		{
			this.slide_effect_object_.SetActive(false);
			Transform icon_transform = this.icon_.transform;
			// The skill starts when the icon is released within 50 units of the top limit. With a
			// limit of 200, a release at 160 snaps to 200 and fires the event, while a release at
			// 140 resets the icon.
			if (icon_transform.localPosition.y > this.icon_draggable_.maximum_limit_position.y - 50f) {
				Vector3 icon_position = icon_transform.localPosition;
				icon_position.y = this.icon_draggable_.maximum_limit_position.y;
				icon_transform.localPosition = icon_position;
				
				if (this.on_skill_start != null) {
					this.on_skill_start();
				}
			}
			else {
				this.ResetIconState();
				this.tap_effect_object_.SetActive(true);
				this.linked_level_.gameObject.SetActive(true);
			}
		}

		/// <summary>
		/// Taps are blocked first. The icon is placed at the top limit and rises 200 units over 1
		/// s, then the effect starts and the icon fades out over 1 s. on_flash fires
		/// icon_skill_effect_flash_time_ seconds after the effect starts. on_end fires only after
		/// both the effect and the fade are done.
		/// </summary>
		private IEnumerator SkillStartCoroutine(System.Action on_end, System.Action on_flash)
		{
			this.icon_collider_.enabled = false;
			this.linked_level_.gameObject.SetActive(false);
			BattleScene.instance.PlaySe("caltavan_trigger");

			Transform icon_transform = this.icon_.transform;
			Vector3 from_position = icon_transform.localPosition;
			from_position.y = this.icon_draggable_.maximum_limit_position.y;
			Vector3 to_position = from_position + new Vector3(0f, 200f, 0f);
			TimeUpdater move_animation =
				TimeUpdater.AddComponent(this.icon_.gameObject, 1f).
				TimeFunc(TimeFunc.OutQuad).
				OnUpdate((float time) =>
				{
					icon_transform.localPosition = Vector3.Lerp(from_position, to_position, time);
				});
			yield return move_animation.Wait();

			this.icon_skill_effect_.SetActive(true);
			this.icon_skill_effect_object_.Play();
			
			Color from_color = new Color(1f, 1f, 1f, 1f);
			Color to_color = new Color(1f, 1f, 1f, 0f);
			TimeUpdater sprite_animation =
				TimeUpdater.AddComponent(this.icon_.gameObject, 1f).
				TimeFunc(TimeFunc.OutQuad).
				OnUpdate((float time) =>
				{
					this.icon_.color = Color.Lerp(from_color, to_color, time);
				});
			// Scaled time, unlike Menu's page slides, so this wait stalls while Time.timeScale is
			// 0.
			yield return new WaitForSeconds(this.icon_skill_effect_flash_time_);
			
			if (on_flash != null) {
				on_flash();
			}
			
			while (this.icon_skill_effect_object_.is_playing) {
				yield return null;
			}
			yield return sprite_animation.Wait();
			
			this.icon_skill_effect_.SetActive(false);

			if (on_end != null) {
				on_end();
			}
		}

		[SerializeField] private ClippedSpriteBarGauge main_gauge_;
		[SerializeField] private ClippedSpriteBarGauge reserve_gauge_;
		[SerializeField] private SpriteNumberLite number_;
		[SerializeField] private tk2dSprite icon_;
		[SerializeField] private string icon_active_sprite_name_ = string.Empty;
		[SerializeField] private string icon_inactive_sprite_name_ = string.Empty;
		[SerializeField] private GameObject tap_effect_object_;
		[SerializeField] private GameObject slide_effect_object_;
		[SerializeField] private GameObject icon_skill_effect_;
		[SerializeField] private float icon_skill_effect_flash_time_ = 1f;
		[SerializeField] private LinkedLevelAnimation linked_level_;
		[SerializeField] private Transform jyara_jyara_target_;
		[SerializeField] private GutsGaugeAnimation guts_gauge_animation_;
		private Party party_;
		private int reserve_cost_;
		private tk2dUIItem icon_ui_item_;
		private UIDraggable icon_draggable_;
		private BoxCollider2D icon_collider_;
		private EffectObject icon_skill_effect_object_;
		/// <summary>
		/// The result of the previous CheckIconActive, used only to detect the change that plays
		/// the sound.
		/// </summary>
		private bool last_check_button_active_;
	}
}

/*
 * Shows one player character: name, HP gauge and numbers, class icon, portrait, turn order badge,
 * and skill cost in guts. SetCharacter fills everything once and subscribes to the character's
 * change events, whose handlers keep the fields current. The cost display is lit only while the
 * character is valid and can afford the skill from the party's guts; UpdateGutsPoint caches that
 * state and restyles only when it flips. A long tap can show the shared skill window, which hides
 * again on the next release of the UI item.
 */
using UnityEngine;

namespace ellania.Battle
{
	public class PlayerCharacterInformationWindow : MonoBehaviour
	{
		public Character character { get { return this.character_; } }
		public tk2dUIItem ui_item { get { return this.ui_item_; } }
		public UILongTap ui_long_tap { get { return this.ui_long_tap_; } }
		public bool button_enabled { get { return this.collider_.enabled; } }

		/// <summary>
		/// Any portrait created for a previous character is destroyed before a new one is made.
		/// Valid characters show window_ and others show blank_window_. The fields are filled only
		/// when data is not null. The portrait is looked up as "icon" plus the character id string
		/// and is skipped when the lookup returns -1.
		/// </summary>
		public void SetCharacter(PlayerCharacter character, tk2dSpriteCollectionData icon_sprite_collection_data)
		{
			this.character_ = character;
			this.character_.on_change_max_hp += this.OnChangeMaxHp;
			this.character_.on_change_hp += this.OnChangeHp;
			this.character_.on_change_skill_cost += this.OnChangeSkillCost;
			
			if (this.character_icon_ != null) {
				Destroy(this.character_icon_);
				this.character_icon_ = null;
			}

			bool character_valid = this.character_.is_valid;
			this.window_.SetActive(character_valid);
			this.blank_window_.SetActive(!character_valid);

			if ((this.character_.data != null)) {
				this.name_.text = this.character_.data.character_name_;
				this.hp_gauge_.max = this.character_.max_hp;
				this.hp_gauge_.SetNowDirect(this.character_.hp);
				this.max_hp_number_.text = this.character_.max_hp.ToString();
				this.hp_number_.text = this.character_.hp.ToString();
				// Also runs UpdateGutsPoint with the party's current guts, so the cost colour
				// starts correct.
				this.OnChangeSkillCost();
				Utility.SetCharacterClassSprite(this.class_icon_, this.character_.data.character_class_);
				
				if (icon_sprite_collection_data != null) {
					int character_icon_sprite_id = icon_sprite_collection_data.GetSpriteIdByName("icon" + this.character_.data.GetCharacterIdString(), -1);
					if (character_icon_sprite_id >= 0) {
						this.character_icon_ = new GameObject("Icon");
						this.character_icon_.layer = LayerMask.NameToLayer("UI");
						this.character_icon_.transform.parent = this.character_icon_root_.transform;
						this.character_icon_.transform.localPosition = Vector3.zero;
						tk2dSprite character_icon_sprite = tk2dSprite.AddComponent(this.character_icon_, icon_sprite_collection_data, character_icon_sprite_id);
						character_icon_sprite.scale = new Vector2(0.9f, 0.9f);
					}
				}
				else {
					Debug.LogWarning("iconのコレクションデータがない.");
				}
			}
		}
		
		/// <summary>
		/// Switches the collider and the inactive mask together; SetVisual alone changes only the
		/// mask and leaves taps enabled.
		/// </summary>
		public void SetButtonEnable(bool enable)
		{
			this.ui_item_.Exit();
			this.collider_.enabled = enable;
			this.SetVisual(enable);
		}
		
		public void SetVisual(bool enable)
		{
			this.inactive_mask_.SetActive(!enable);
		}

		private void OnChangeMaxHp()
		{
			this.hp_gauge_.max = this.character_.max_hp;
			this.max_hp_number_.text = this.character_.max_hp.ToString();
			this.UpdateHpColor();
		}

		private void OnChangeHp()
		{
			this.hp_gauge_.now = this.character_.hp;
			this.hp_number_.text = this.character_.hp.ToString();
			this.UpdateHpColor();
		}
		
		/// <summary>
		/// Swaps the gauge sprite and the number colour between the normal and low-HP looks
		/// according to is_low_hp.
		/// </summary>
		private void UpdateHpColor()
		{
			if (this.character_.is_low_hp) {
				this.hp_gauge_sprite_.spriteId = this.hp_gauge_sprite_.GetSpriteIdByName(this.hp_gauge_low_sprite_name_);
				this.hp_number_.color = this.hp_number_low_color_;
			}
			else {
				this.hp_gauge_sprite_.spriteId = this.hp_gauge_sprite_.GetSpriteIdByName(this.hp_gauge_normal_sprite_name_);
				this.hp_number_.color = this.hp_number_normal_color_;
			}
		}

		/// <summary>
		/// A negative cost is shown as 0 but passed on unchanged, and UpdateGutsPoint treats a
		/// negative cost as unusable.
		/// </summary>
		private void OnChangeSkillCost()
		{
			int cost = this.character_.skill_cost;
			if (cost < 0) {
				cost = 0;
			}
			this.guts_point_number_.number = cost;
			this.UpdateGutsPoint(this.character_.party.guts);
		}

		public void UpdateGutsPoint(int guts)
		{
			// For example, a cost of 3 with 5 guts is lit, with 2 guts it is unlit, and a cost of
			// -1 is always unlit.
			bool guts_point_visual = this.character_.is_valid && this.character_.skill_cost >= 0 && this.character_.skill_cost <= guts;
			// The cached value starts true, so a first call that also yields true changes nothing
			// and keeps the prefab's look.
			if (this.guts_point_visual_ != guts_point_visual) {
				this.guts_point_visual_ = guts_point_visual;
				if (this.guts_point_visual_) {
					this.line_.SetActive(true);
					this.guts_background_.SetActive(true);
					this.guts_point_number_.color = this.guts_point_active_color_;
					this.guts_point_label_.color = this.guts_point_active_color_;
				}
				else {
					this.line_.SetActive(false);
					this.guts_background_.SetActive(false);
					this.guts_point_number_.color = this.guts_point_inactive_color_;
					this.guts_point_label_.color = this.guts_point_inactive_color_;
				}
			}
		}

		public void CheckCaltavanMaskVisible(bool visible)
		{
			// The mask can show only while the cost is affordable, whatever the caller asks.
			this.caltavan_mask_.SetActive(visible && this.guts_point_visual_);
		}
		
		public void SetOrder(int order)
		{
			if (order >= 0) {
				// order is zero-based: 0 selects battle_order_1. Any negative value hides the
				// badge.
				this.order_icon_.spriteId = this.order_icon_.GetSpriteIdByName("battle_order_" + (1 + order));
				this.order_icon_.gameObject.SetActive(true);
			}
			else {
				this.order_icon_.gameObject.SetActive(false);
			}
		}

		/// <summary>
		/// Each true call adds one more subscription, so true and false calls should alternate.
		/// </summary>
		public void SetLongTap_SkillWindow(bool active)
		{
			if (active) {
				this.ui_long_tap_.on_long_tap += this.OnLongTap_SkillWindow;
			}
			else {
				this.ui_long_tap_.on_long_tap -= this.OnLongTap_SkillWindow;
			}
		}

		private void OnLongTap_SkillWindow()
		{
			// Nothing opens for a missing or invalid character.
			if (this.character_ == null || !this.character_.is_valid) {
				return;
			}

			BattleScene scene = BattleScene.instance;
			SkillWindow skill_window = scene.skill_window;
			skill_window.Set(this.character_.data);
			skill_window.gameObject.SetActive(true);
			// Hooked on each long tap and removed by OnUp_SkillWindow itself, so the window closes
			// on the first release after it opens.
			this.ui_item_.OnUpUIItem += this.OnUp_SkillWindow;
		}

		private void OnUp_SkillWindow(tk2dUIItem source)
		{
			source.OnUpUIItem -= this.OnUp_SkillWindow;

			BattleScene scene = BattleScene.instance;
			SkillWindow skill_window = scene.skill_window;
			skill_window.gameObject.SetActive(false);
		}

		private PlayerCharacter character_;
		private GameObject character_icon_;
		/// <summary>
		/// Starts true so that the first false result applies the unlit look.
		/// </summary>
		private bool guts_point_visual_ = true;
		[SerializeField] private GameObject window_;
		[SerializeField] private GameObject inactive_mask_;
		[SerializeField] private GameObject caltavan_mask_;
		[SerializeField] private tk2dUIItem ui_item_;
		[SerializeField] private UILongTap ui_long_tap_;
		[SerializeField] private BoxCollider2D collider_;
		[SerializeField] private TextMesh name_;
		[SerializeField] private DelayBarGauge hp_gauge_;
		[SerializeField] private tk2dBaseSprite hp_gauge_sprite_;
		[SerializeField] private string hp_gauge_normal_sprite_name_ = string.Empty;
		[SerializeField] private string hp_gauge_low_sprite_name_ = string.Empty;
		[SerializeField] private TextMesh max_hp_number_;
		[SerializeField] private TextMesh hp_number_;
		[SerializeField] private Color hp_number_normal_color_ = Color.black;
		[SerializeField] private Color hp_number_low_color_ = Color.red;
		[SerializeField] private GameObject guts_background_;
		[SerializeField] private SpriteNumberLite guts_point_number_;
		[SerializeField] private Color guts_point_inactive_color_ = Color.gray;
		[SerializeField] private Color guts_point_active_color_ = Color.white;
		[SerializeField] private tk2dSprite guts_point_label_;
		[SerializeField] private tk2dSprite class_icon_;
		[SerializeField] private GameObject character_icon_root_;
		[SerializeField] private GameObject line_;
		[SerializeField] private tk2dSprite order_icon_;
		[SerializeField] private GameObject blank_window_;
	}
}

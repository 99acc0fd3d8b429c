/*
 * Shows one party slot on the special attack setting tab: name, full HP, skill cost, class icon
 * and character icon. SetCharacter hides the window for an empty slot. Otherwise it reads the card
 * and its character and skill master data, and leaves the mask and guts visuals off. The parent
 * group later reads skill_cost and turns the mask and guts visuals back on through
 * setCaltavanMaskVisible and UpdateGutsPoint.
 */
using UnityEngine;

namespace ellania.Tournament.Setting
{
	/// <summary>
	/// 特攻キャラクターウィンドウ.
	/// </summary>
	public class CaltavanCharacterWindow : MonoBehaviour
	{
		[SerializeField] private GameObject window_;
		[SerializeField] private GameObject caltavan_mask_;
		[SerializeField] private TextMesh name_;
		[SerializeField]
		private DelayBarGauge hp_gauge_;
		[SerializeField]
		private tk2dBaseSprite hp_gauge_sprite_;
		[SerializeField]
		private TextMesh max_hp_number_;
		[SerializeField]
		private TextMesh hp_number_;
		[SerializeField]
		private GameObject guts_background_;
		[SerializeField]
		private SpriteNumberLite guts_point_number_;
		[SerializeField]
		private tk2dSprite guts_point_label_;
		[SerializeField]
		private tk2dSprite class_icon_;
		[SerializeField]
		private GameObject line_;
		[SerializeField]
		private ListCharacterIcon chara_icon_;
		
		[SerializeField]
		private string hp_gauge_normal_sprite_name_ = string.Empty;
		[SerializeField]
		private Color hp_number_normal_color_ = Color.black;
		[SerializeField]
		private Color guts_point_inactive_color_ = Color.gray;
		[SerializeField]
		private Color guts_point_active_color_ = Color.white;

		
		/// <summary>
		/// Stays 0 when the character has no skill, so that slot adds nothing to the group's
		/// running cost total.
		/// </summary>
		private int skill_cost_;
		public int skill_cost {
			get{ return skill_cost_; }
		}

		//見た目だけ、現在の味方パーティする
		public void SetCharacter( long in_instance_id )
		{
			// An id of zero or less is an empty slot, and the window is hidden.
			if (in_instance_id <= 0) {
				window_.SetActive (false);
				return;
			}
			CardData card_data = GameSystem.instance.game_data.getCard( in_instance_id );
			CharacterBase chara_data = GameSystem.master_storage.getCharacter (card_data.base_id);
			window_.SetActive (true);
			//本体情報.
			name_.text = chara_data.name;//名前.
			hp_gauge_.now = card_data.hp;//HPバー.
			hp_gauge_.max = card_data.hp;//maxHP.
			// Current and max are both the card's HP, and setting now directly shows a full bar
			// without the gauge's delay.
			hp_gauge_.SetNowDirect (card_data.hp);
			max_hp_number_.text = card_data.hp.ToString();//現在HP.
			hp_number_.text = card_data.hp.ToString();//HPバーの上にあるやつ.
			UpdateHpColor ();//HPバーの色

			skill_cost_ = 0;
			SkillBase skill = GameSystem.master_storage.getSkill (chara_data.skill_id);
			if (skill != null) {

				guts_point_number_.number = skill.skill_cost;//必殺コスト.
				// Starts in the inactive look; the group's connect-limit pass decides the final
				// look.
				UpdateGutsPoint (false);//コストの色

				skill_cost_ = skill.skill_cost;
			}

			
			setCaltavanMaskVisible(false);

			CardUtility.setCharacterStyleIconSprite( class_icon_,
			                                        (CharacterStyle)chara_data.job_type );//職業アイコン.
			CardEntity card_entity = new CardEntity (card_data);
			chara_icon_.setCharacter (card_entity);

			IconManager manager = GameSystem.instance.icon_manager;
			chara_icon_.owner = gameObject;
			// The icon manager calls back into the character icon, with this object as its owner,
			// so the icon can finish loading later.
			manager.addUpdateCallback(chara_icon_.loadCallback);

		}

		void UpdateHpColor()
		{
			//プレイヤーキャラのHPアイコン上アップデート.
			hp_gauge_sprite_.spriteId = hp_gauge_sprite_.GetSpriteIdByName( hp_gauge_normal_sprite_name_ );
			hp_number_.color = hp_number_normal_color_;
			
		}


		public void UpdateGutsPoint( bool guts_point_visual )
		{
			
			//ライン背景.
			if (guts_point_visual) {
				line_.SetActive (true);
				guts_background_.SetActive(true);
				guts_point_number_.color = guts_point_active_color_;
				guts_point_label_.color = guts_point_active_color_;
			} else {
				line_.SetActive (false);
				guts_background_.SetActive(false);
				guts_point_number_.color = guts_point_inactive_color_;
				guts_point_label_.color = guts_point_inactive_color_;
			}
		}

		//特攻マスク.
		public void setCaltavanMaskVisible( bool visible )
		{
			caltavan_mask_.SetActive( visible );
		}
	}
}

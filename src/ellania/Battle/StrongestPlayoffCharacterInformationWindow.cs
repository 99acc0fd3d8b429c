/*
 * Shows one character in a playoff party panel: name, HP gauge and numbers, skill cost, class,
 * order and targeting icons, and an optional portrait. SetCharacter fills these from the
 * character's current values when its data is present. It also subscribes to the max HP, HP and
 * skill cost events, which later refresh the gauge, numbers, low-HP look and cost display.
 * UpdateGutsPoint is also called from the party panel on each guts change, and it highlights the
 * skill cost only while the character can afford it.
 */
using UnityEngine;

namespace ellania.Battle
{
	public class StrongestPlayoffCharacterInformationWindow : MonoBehaviour
	{
		private Character character_;
		
		private GameObject character_icon_;
		
		[SerializeField]
		private TextMesh name_;
		
		[SerializeField]
		private DelayBarGauge hp_gauge_;
		
		[SerializeField]
		private tk2dBaseSprite hp_gauge_sprite_;
		
		[SerializeField]
		private string hp_gauge_normal_sprite_name_ = string.Empty;
		
		[SerializeField]
		private string hp_gauge_low_sprite_name_ = string.Empty;
		
		[SerializeField]
		private TextMesh max_hp_number_;
		
		[SerializeField]
		private TextMesh hp_number_;
		
		[SerializeField]
		private Color hp_number_normal_color_ = Color.white;
		
		[SerializeField]
		private Color hp_number_low_color_ = Color.red;
		
		[SerializeField]
		private GameObject guts_background_;
		
		[SerializeField]
		private SpriteNumberLite guts_point_number_;
		
		/// <summary>
		/// Starts true so the first check that finds the skill unaffordable switches the display to
		/// inactive; colors and background change only when this flag flips.
		/// </summary>
		private bool guts_point_visual_ = true;
		
		[SerializeField]
		private Color guts_point_inactive_color_ = Color.gray;
		[SerializeField]
		private Color guts_point_active_color_ = Color.white;
		
		[SerializeField]
		private tk2dSprite guts_point_label_;
		
		[SerializeField]
		private tk2dSprite class_icon_;
		
		[SerializeField]
		private tk2dSprite order_icon_;
		
		[SerializeField]
		private tk2dSprite target_icon_;
		
		[SerializeField]
		private GameObject character_icon_root_;
		
		public void SetCharacter( Character character, tk2dSpriteCollectionData icon_sprite_collection_data )
		{
			character_ = character;

			character_.on_change_max_hp += OnChangeMaxHp;
			character_.on_change_hp += OnChangeHp;
			character_.on_change_skill_cost += OnChangeSkillCost;

			// A portrait from an earlier SetCharacter is destroyed before a new one may be built.
			if ( character_icon_ != null )
			{
				Object.Destroy( character_icon_ );
				character_icon_ = null;
			}
			
			if ( character_.data != null )
			{
				name_.text = character_.data.character_name_;
				
				hp_gauge_.max = character_.max_hp;
				hp_gauge_.SetNowDirect( character_.hp );
				
				max_hp_number_.text = character_.max_hp.ToString();
				hp_number_.text = character_.hp.ToString();
				
				OnChangeSkillCost();
				
				Utility.SetCharacterClassSprite( class_icon_, character_.data.character_class_ );
				
				// action_order_ is treated as zero-based: 0 selects tournament_order_1, and
				// anything above 4 is clamped to the fifth icon.
				order_icon_.spriteId = order_icon_.GetSpriteIdByName( "tournament_order_" + Mathf.Clamp( 1 + character_.data.action_order_, 1, 5 ) );
				// The enum's integer value follows "AI0", so value 2 looks up
				// tournament_icon_AI02.
				target_icon_.spriteId = target_icon_.GetSpriteIdByName( "tournament_icon_AI0" + ( (int)( character_.data.target_method_ ) ) );
				
				if ( icon_sprite_collection_data != null )
				{
					// A -1 fallback makes a missing icon name return a negative id, and then no
					// portrait object is created.
					int icon_sprite_id = icon_sprite_collection_data.GetSpriteIdByName( "icon" + character_.data.GetCharacterIdString(), -1 );
					if ( icon_sprite_id >= 0 )
					{
						character_icon_ = new GameObject( "Icon" );
						// The portrait is built at runtime on the UI layer under
						// character_icon_root_, at 60 percent scale.
						character_icon_.layer = LayerMask.NameToLayer( "UI" );
						character_icon_.transform.parent = character_icon_root_.transform;
						character_icon_.transform.localPosition = Vector3.zero;
						
						tk2dSprite tk2d_sprite = tk2dSprite.AddComponent( character_icon_, icon_sprite_collection_data, icon_sprite_id );
						tk2d_sprite.scale = new Vector2( 0.6f, 0.6f );
					}
				}
			}
		}

		private void OnChangeMaxHp()
		{
			hp_gauge_.max = character_.max_hp;
			max_hp_number_.text = character_.max_hp.ToString();
			UpdateHpColor();
		}

		private void OnChangeHp()
		{
			hp_gauge_.now = character_.hp;
			hp_number_.text = character_.hp.ToString();
			UpdateHpColor();
		}

		private void UpdateHpColor()
		{
			// is_low_hp drives both the gauge sprite and the HP text color, so the two switch
			// together.
			if ( character_.is_low_hp )
			{
				hp_gauge_sprite_.spriteId = hp_gauge_sprite_.GetSpriteIdByName( hp_gauge_low_sprite_name_ );
				hp_number_.color = hp_number_low_color_;
			}
			else
			{
				hp_gauge_sprite_.spriteId = hp_gauge_sprite_.GetSpriteIdByName( hp_gauge_normal_sprite_name_ );
				hp_number_.color = hp_number_normal_color_;
			}
		}

		private void OnChangeSkillCost()
		{
			int skill_cost = character_.skill_cost;
			// A negative cost is shown as 0; UpdateGutsPoint treats negative costs as never
			// usable.
			if ( skill_cost < 0 )
			{
				skill_cost = 0;
			}

			guts_point_number_.number = skill_cost;
			
			UpdateGutsPoint( character_.party.guts );
		}

		public void UpdateGutsPoint( int guts )
		{
			if ( character_ != null )
			{
				// Example: with a cost of 30, guts 29 dims the cost and hides its background, and
				// guts 30 shows it active; an invalid character stays dimmed.
				bool visual = character_.is_valid && ( character_.skill_cost >= 0 ) && ( character_.skill_cost <= guts );
				if ( guts_point_visual_ != visual )
				{
					guts_point_visual_ = visual;
					if ( guts_point_visual_ )
					{
						guts_background_.SetActive( true );
						guts_point_number_.color = guts_point_active_color_;
						guts_point_label_.color = guts_point_active_color_;
					}
					else
					{
						guts_background_.SetActive( false );
						guts_point_number_.color = guts_point_inactive_color_;
						guts_point_label_.color = guts_point_inactive_color_;
					}
				}
			}
		}
	}
}

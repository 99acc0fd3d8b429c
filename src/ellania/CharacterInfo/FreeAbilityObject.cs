/*
 * Shows one ability slot entry: name, icon, type sprite, rarity number and star, or hides them for
 * a free slot. setItem fills them from master data; a character card shows the character icon and
 * rarity, and any other card shows the ability icon. setValid dims or restores the sprites by
 * multiplying their colors by disable_color_. Faint sprites keep their current alpha.
 */
namespace ellania.CharacterInfo
{
	public class FreeAbilityObject : UnityEngine.MonoBehaviour
	{
		[UnityEngine.SerializeField]
		private UnityEngine.TextMesh						name_					= null;

		[UnityEngine.SerializeField]
		private ItemIcon									item_icon_				= null;

		[UnityEngine.SerializeField]
		private tk2dSprite									type_text_				= null;

		[UnityEngine.SerializeField]
		private tk2dSprite									rarity_number_			= null;

		[UnityEngine.SerializeField]
		private tk2dSprite									star_					= null;

		/// <summary>
		/// Set on the first setValid call, once rarity_color_ holds the rarity sprite's original
		/// color.
		/// </summary>
		private bool										init_color_				= false;
		/// <summary>
		/// Multiplier for disabled sprites. White (1,1,1,1) times this color gives
		/// (0.7,0.7,0.7,0.7).
		/// </summary>
		private UnityEngine.Color							disable_color_			= new UnityEngine.Color(0.7f, 0.7f, 0.7f, 0.7f);
		/// <summary>
		/// Dimming always starts from this stored color, not from the current one. Otherwise
		/// repeated setValid(false) calls would multiply by 0.7 each time: 0.7, then 0.49, and so
		/// on.
		/// </summary>
		private UnityEngine.Color							rarity_color_;

		/// <summary>
		/// Forwards to setItem(int, CardData) with the card's ability id and card data.
		/// </summary>
		public void		setItem(AbilityCardData in_data)	{ setItem(in_data.ability_id_, in_data.card_data_); }
		public void		setFree()
		{
			if(name_ != null)			name_.gameObject.SetActive(false);
			if(item_icon_ != null)		item_icon_.gameObject.SetActive(false);
			// The star is hidden together with the rarity number.
			if(rarity_number_ != null)
			{
				rarity_number_.gameObject.SetActive(false);
				star_.gameObject.SetActive(false);
			}
		}
		public void		setValid(bool valid)
		{
			if(init_color_ == false)
			{
				rarity_color_ = rarity_number_.color;
				init_color_ = true;
			}
			if(item_icon_ != null)	setSpriteColor(item_icon_.main_sprite, valid, UnityEngine.Color.white);
			setSpriteColor(rarity_number_, valid, rarity_color_);
			setSpriteColor(type_text_, valid, UnityEngine.Color.white);
            setSpriteColor(star_, valid, UnityEngine.Color.white);
		}

        /// <summary>
        /// Negative values are hidden as well, because the sprite is shown only for values above 0.
        /// </summary>
        public void setType( int in_type ) {
            if (type_text_ != null) {
                // 0はTypeがなしなので表示しない
                if( in_type > 0)
                    CardUtility.setAbilityTypeSprite( type_text_, in_type );

                type_text_.gameObject.SetActive( in_type>0);
            }
        }

		public void				setItem(int ability_id, CardData card_data)
		{
			AbilityBase	ability = GameSystem.master_storage.getAbility(ability_id);
			// For an unknown ability id nothing is changed, and the previous contents stay on
			// screen.
			if(ability != null)
			{
				if(name_ != null)
				{
					name_.text					= ability.name;
					name_.gameObject.SetActive(true);
				}
				if(type_text_ != null)
				{
					CardUtility.setAbilityTypeSprite(type_text_, ability.type);
					type_text_.gameObject.SetActive(true);
				}
				PrizeData			prize_data = new PrizeData();
				// A character card's icon is the character, found by base_id; any other card's
				// icon is the ability, found by ability_id.
				prize_data.type		= (card_data.card_type == CardData.CardType.Character ? PrizeData.Type.Character : PrizeData.Type.Ability);
				prize_data.id		= (card_data.card_type == CardData.CardType.Character ? card_data.base_id : ability_id);
				item_icon_.setItem(prize_data);
                if(card_data.card_type == CardData.CardType.Character)
                {
				    IconManager	icon_manager		= GameSystem.instance.icon_manager;
				    // For a character card, the icon's loadCallback is registered with the icon
				    // manager's update callbacks.
				    icon_manager.addUpdateCallback(item_icon_.loadCallback);
                }
				item_icon_.gameObject.SetActive(true);
				if(rarity_number_ != null)
				{
                    if(card_data.card_type == CardData.CardType.Character)
                    {
					    rarity_number_.gameObject.SetActive(true);
                        star_.gameObject.SetActive(true);
					    CharacterBase			character_base = GameSystem.master_storage.getCharacter(card_data.base_id);
					    if(character_base != null)
					    {
						    // The sprite name is the prefix plus the rarity, so rarity 3 gives
						    // "system_italic_number3". If the character is missing, the old sprite
						    // stays visible.
						    rarity_number_.SetSprite("system_italic_number" + character_base.rarity);
					    }
                    }
                    else
                    {
                        // キャラクターじゃなければ非表示
						rarity_number_.gameObject.SetActive(false);
                        star_.gameObject.SetActive(false);
                    }
				}
			}
		}

		/// <summary>
		/// Sets valid sprites to normal_color and invalid ones to normal_color times
		/// disable_color_. A sprite whose alpha is below 0.4 gets only the new RGB and keeps its
		/// alpha. For example, at alpha 0.2 an invalid white sprite becomes (0.7,0.7,0.7,0.2). At
		/// alpha 0.4 or above it becomes (0.7,0.7,0.7,0.7).
		/// </summary>
		private void				setSpriteColor(tk2dSprite in_sprite, bool valid, UnityEngine.Color normal_color)
		{
			if(in_sprite != null)
			{
				float					alpha				= in_sprite.color.a;
				UnityEngine.Color		color				= (valid ? normal_color : normal_color * disable_color_);
				if(alpha < 0.4f)					// 82/191≒0.4f
				{
					in_sprite.color						= new UnityEngine.Color(color.r, color.g, color.b, alpha);
				}
				else
				{
					in_sprite.color						= color;
				}
			}
		}

		/// <summary>
		/// Sets the name text to white or to disable_color_'s RGB. Below alpha 0.45 the current
		/// alpha is kept; otherwise the color is set with its own alpha.
		/// </summary>
		private void				setNameColor(bool valid)
		{
			if(name_ != null)
			{
				float				alpha				= name_.color.a;
				if(alpha < 0.45f)					// 77/?≒0.45f
				{
					name_.color		= (valid ? new UnityEngine.Color(1.0f, 1.0f, 1.0f, alpha) : new UnityEngine.Color(disable_color_.r, disable_color_.g, disable_color_.b, alpha));
				}
				else
				{
					name_.color		= (valid ? UnityEngine.Color.white : disable_color_);
				}
			}
		}
	}
}

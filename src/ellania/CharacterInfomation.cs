/*
 * Shows a character card's level, cost, rarity and style on an icon, either from a CardEntity or
 * from a character id looked up in master data. Both paths write the level text themselves and
 * share _setInformation for the rest.
 */
namespace ellania
{
	using UnityEngine;

	public class CharacterInfomation : BaseIcon 
	{
		/// <summary>アイコン表示用スプライト.</summary>
		[SerializeField] 
		private tk2dSprite icon_;

		/// <summary>レベル表示用テキスト.</summary>
		[SerializeField] 
		private TextMesh level_;

		/// <summary>コスト表示用テキスト.</summary>
		[SerializeField] 
		private TextMesh cost_;
		
		/// <summary>コスト数値表示用作成クラス.</summary>
		[SerializeField] 
		private NumberSpriteManager cost_number_;

		/// <summary>レア度表示用作成クラス.</summary>
		[SerializeField]
		private NumberSpriteManager rarity_number_;

		/// <summary>スタイル表示用スプライト.</summary>
		[SerializeField] 
		private tk2dSprite style_;
		
		/// <summary>情報保持用カードデータ.</summary>
		[SerializeField] 
		private CardEntity card_entity_;

		public CardEntity card_entity { get { return card_entity_; } }
		
		/// <summary>情報を表示する.</summary>
		/// <param name="card_entity">表示するカード.</param>
		public void setInfomation(CardEntity card_entity)
		{
			CardData l_card = card_entity.base_;
			level_.text = "" + l_card.level;

			CharacterBase l_character = card_entity.chara_;
			_setInformation(l_character);
		}

		/// <summary>情報を表示する.</summary>
		/// <param name="in_character_id">表示するキャラのID.</param>
		/// <param name="in_level">表示するレベル.</param>
		public void setInfomation(int in_character_id, int in_level)
		{
			level_.text = "" + in_level;

			CharacterBase l_character = GameSystem.master_storage.getCharacter(in_character_id);
			// Only this overload changes the icon: base_id is formatted to eight digits, so 123
			// gives the sprite name "icon00000123".
			icon_.spriteId = icon_.GetSpriteIdByName ("icon" + l_character.base_id.ToString ("D8"));

            _setInformation(l_character);
		}

		/// <summary>キャラクターを設定する.</summary>
		/// <param name="l_character">表示するキャラクター.</param>
		private void _setInformation(CharacterBase l_character)
		{
			// A null character leaves the level already written and the other displays unchanged;
			// the cost and rarity displays are optional and skipped when not assigned.
			if (l_character == null) { return; }

			if (cost_ != null)
			{
				cost_.text = "" + l_character.cost;				
			}
			
			if (cost_number_ != null)
			{
				cost_number_.SetNumberSprite(l_character.cost);
			}

			if (rarity_number_ != null)
			{
				rarity_number_.SetNumberSprite(l_character.rarity);	
			}

			// The style icon has no null check, so style_ must be assigned.
			CardUtility.setCharacterStyleIconSprite (style_, (CharacterStyle)l_character.job_type);

		}
	}
}

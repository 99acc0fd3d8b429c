/*
 * A material icon on the awakening screen. It shows how many copies of a material card the user
 * can spend, and masks the icon when that count is below what the current material window needs.
 * callSetIconProcess reapplies the stored card and instance id.
 */
using UnityEngine;


namespace ellania.Awakening
{
	public class MaterialCharacterIcon : ListCharacterIcon
	{
		[SerializeField]
		private GameObject icon_main_;
		[SerializeField]
		private GameObject icon_mask_;

		[SerializeField]
		private TextMesh material_num_;


		private CardEntity character_;
		private long instance_id_ = -1;

		// MEMO:イメージからクラスの生成を行っている時に必要なコンストラクタ
		public MaterialCharacterIcon()
		{
		}
		
		// アイコン情報に必要な情報をセットする
		public void setCharacterIcon(CardEntity in_character, long in_instance_id)
		{
			character_ = in_character;
			instance_id_ = in_instance_id;
			
			if(main_ != null) {
				if(character_ != null) {
					// アイコン情報
					setCharacter(character_);
					setInfomation(IconInfomation.Level);
					setBackgroundSprite(character_.chara_);
				}else {}
			}else {}


			// 素材として使用できる所持数を数える
			int material_num = 0;

			// A card counts when it shares the icon card's base_id, its is_lock is not 1, and no
			// party lists its card_id.
			foreach(CardData card in GameSystem.instance.game_data.card_list_) {
				// An empty slot (null character_) counts no cards.
				if((character_ == null) ||
				   (card.base_id != character_.base_.base_id) || 
				   (card.is_lock == 1)) {
					continue;
				}

				bool is_in_party = false;
				foreach(PartyData party in GameSystem.instance.game_data.party_) {
					foreach(long member_id in party.member) {
						if(member_id == card.card_id) {
							is_in_party = true;
							break;
						}
					}
					if(is_in_party) {
						break;
					}
				}

				if(is_in_party == false) {
					material_num++;
				}
			}

			material_num_.text = material_num.ToString() + "枚所持";

			//黒塗り表示判定 - bug ポップアップ表示時のエラー回避フラグチェック
			if(character_ != null && Singleton<AwakeningMain>.instance.awakening_top.material_dictionary.Count > 0) {
				if(Singleton<AwakeningMain>.instance.awakening_top.material_dictionary.ContainsKey(character_.base_.base_id)) {
					// Example: if the window needs two of this material and one copy is spendable,
					// the mask turns on. With two or more, the mask is hidden and the main icon
					// shown. Ids missing from the map leave both objects as they are.
					if(material_num >= Singleton<AwakeningMain>.instance.awakening_top.material_dictionary[character_.base_.base_id]) {
						icon_mask_.SetActive(false);
						icon_main_.SetActive(true);
					}else{
						icon_mask_.SetActive(true);
					}
				}
			}else {}
		}

		public override void callSetIconProcess()
		{
			setCharacterIcon(character_, instance_id_);
		}

	}
}

using UnityEngine;

namespace ellania.Awakening
{
	/// <summary>
	/// The base card of the awakening and, beside it, the character it awakens into with the
	/// selected pattern (stats hidden); "select a material pattern" shows while none is chosen.
	/// </summary>
	public class AwakeningBaseWindow : MonoBehaviour
	{
		[SerializeField] private BaseCharacterIcon base_icon_base_;
		[SerializeField] private BaseCharacterIcon base_icon_awake_;
		[SerializeField] private GameObject base_icon_none_;
		[SerializeField] private GameObject select_material_text_;

		public BaseCharacterIcon base_icon_base { get { return base_icon_base_; } }
		public BaseCharacterIcon base_icon_awake { get { return base_icon_awake_; } }

		/// <summary>A null entity shows the empty placeholder.</summary>
		public void setCharacter(CardEntity in_entity)
		{
			bool is_set = in_entity != null;
			base_icon_base_.gameObject.SetActive(is_set);
			base_icon_awake_.gameObject.SetActive(is_set);
			if (base_icon_none_ != null) base_icon_none_.SetActive(!is_set);
			if (is_set) {
				base_icon_base_.setWindow(in_entity);
			}
		}

		/// <summary>
		/// Shows the awakened character of the current pattern: the after id of the pattern, at
		/// level 1, with the base card's other values.
		/// </summary>
		public void setAwakeBaseIcon()
		{
			AwakeningMain main = Singleton<AwakeningMain>.instance;
			int index = main.awakening_top.material_window_group.current_window_number;
			if (base_icon_base_.card_entity == null || index >= main.after_id_list.Count) {
				return;
			}
			CardData base_card = base_icon_base_.card_entity.base_;
			CardData awake_card = new CardData();
			awake_card.base_id = main.after_id_list[index];
			awake_card.friendship_level = base_card.friendship_level;
			awake_card.skill_lv = base_card.skill_lv;
			base_icon_awake_.setNoneWindow(new CardEntity(awake_card));
		}

		public void setInActiveSelectMaterialText(bool in_active)
		{
			if (select_material_text_ != null) select_material_text_.SetActive(in_active);
		}
	}
}

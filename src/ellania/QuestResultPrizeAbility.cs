/*
 * Shows an ability prize either as its ability item or as an unknown placeholder, swapping between
 * the two in setItemEnable. It also switches a reveal effect together with a sound.
 */
using UnityEngine;

namespace ellania
{
		public class QuestResultPrizeAbility : MonoBehaviour
		{
			#region - variable - 

			[SerializeField]
			
			private AbilityItem prize_ability_item_ = null;

			[SerializeField]
			
			private AbilityItem prize_unknown_item_ = null;

			[SerializeField]
			
			private GameObject effect_ = null;

			#endregion

			#region - public -

			public AbilityItem prize_ability_item
			{
					get{
							return prize_ability_item_;
					}
			}
			
			public void setItemEnable(bool in_enable)
			{
					prize_unknown_item_.gameObject.SetActive(!in_enable);
					prize_ability_item_.gameObject.SetActive(in_enable);
			}

			public void setItemEffectEnable(bool in_enable)
			{
					// The sound plays both when the effect is enabled and when it is disabled.
					Battle.BattleScene.instance.PlaySe("battle_caltavanrush_ok");
					effect_.SetActive(in_enable);
			}

			#endregion
		}
}

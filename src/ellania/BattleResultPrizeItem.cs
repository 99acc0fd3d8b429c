/*
 * Displays one dropped prize as either a hidden-prize icon or its item icon, with an optional
 * count and an effect. It also carries the BattleResultPrizeData it stands for. The count texts
 * start hidden in Awake and appear only after setItemCount receives a positive number.
 */
using UnityEngine;

namespace ellania
{
		public class BattleResultPrizeItem : MonoBehaviour
		{
				#region - variable -

				[SerializeField]
		
				private ellania.Battle.BattleResultDropUnknownIcon prize_unknown_icon_ = null;

				[SerializeField]
				
				private ItemIcon prize_item_icon_ = null;
		
				[SerializeField]
				
				private TextMesh count_ = null;
		
				[SerializeField]
				
				private TextMesh count_outline_ = null;
				
				[SerializeField]
		
				private GameObject effect_ = null;
				
				private BattleResultPrizeData prize_data_ = null;

				#endregion

				#region - public -

				public ellania.Battle.BattleResultDropUnknownIcon prize_unknown_icon
				{
						get{
								return prize_unknown_icon_;
						}
				}

				public ItemIcon prize_item_icon
				{
						get{
								return prize_item_icon_;
						}
				}

				public BattleResultPrizeData prize_data
				{
						get{
								return prize_data_;
						}
				
						set{
								prize_data_ = value;
						}
				}

				/// <summary>
				/// Reports the item icon's own active flag, which setItemEnable keeps opposite to
				/// the unknown icon.
				/// </summary>
				public bool isItemEnable
				{
						get{
								return prize_item_icon_.gameObject.activeSelf;
						}
				}
				
				public void setItemEnable(bool in_enable)
				{
						prize_unknown_icon_.gameObject.SetActive(!in_enable);
						prize_item_icon_.gameObject.SetActive(in_enable);
				}
		
				public void setItemCount(int in_count)
				{
						// Zero or negative counts leave both texts hidden and unchanged.
						if (in_count <= 0)
						{
								return;
						}
				
						count_.text = "×" + in_count.ToString();
						// The outline text mirrors the main text, so both layers show the same
						// string, such as ×4.
						count_outline_.text = "×" + in_count.ToString();
						count_.gameObject.SetActive(true);
						count_outline_.gameObject.SetActive(true);
				}
		
				public void setItemEffectEnable(bool in_enable)
				{
						// The sound plays on every call, whether the effect is switched on or off.
						Battle.BattleScene.instance.PlaySe("battle_caltavanrush_ok");
						effect_.SetActive(in_enable);
				}
	
				#endregion

				#region - private -

				private void Awake()
				{
						count_.gameObject.SetActive(false);
						count_outline_.gameObject.SetActive(false);
				}

				#endregion
		}
}

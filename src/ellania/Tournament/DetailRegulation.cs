/*
 * Builds the regulation list for the tournament detail window. Each restriction the tournament
 * sets becomes one row, judged against the current party. Awake binds the list to its row prefab,
 * and setup then rebuilds the rows from TournamentMain's tournament_detail and
 * tournament_party_data. A row is OK unless RegulationUtility reports a violation for that rule,
 * in which case it is NG. The rows are handed to RegulationList in one batch.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Tournament
{
	/// <summary>
	/// 詳細ウィンドウの「規定情報」表示を管理する.
	/// </summary>
	public class DetailRegulation : MonoBehaviour
	{
		[SerializeField] RegulationItem master_object_;
		[SerializeField] RegulationList regulation_list_;
		
		// 外部から呼ばれる初期化処理.
		public void setup()
		{
			createList();
		}
		
		void Awake()
		{
			// createList relies on this binding to the row prefab having run before the first
			// setup.
			regulation_list_.initialize<RegulationItem>( master_object_ );
		}

		
		// リストを作成する.
		private void createList()
		{
			// Clearing first lets setup run again without stacking duplicate rows.
			regulation_list_.deleteItemList();

			List<RegulationItemData> list = new List<RegulationItemData>();
			TournamentDetail td = Singleton<TournamentMain>.instance.tournament_detail;
			// 後にリストに出てくるほうが上に表示される.					
			if( td.regulation_gender != -1 )
			{
				RegulationItemData.Judge judge = RegulationItemData.Judge.OK;
				if( RegulationUtility.checkViolationGender( Singleton<TournamentMain>.instance.tournament_party_data.member, td ) )
				{
					judge = RegulationItemData.Judge.NG;
				}
				list.Add( createRegulationItemData( RegulationDef.RegulationType.Gender, td.regulation_gender, judge ) );
			}
			if( td.regulation_job_type != -1 )
			{
				RegulationItemData.Judge judge = RegulationItemData.Judge.OK;
				if( RegulationUtility.checkViolationJobType( Singleton<TournamentMain>.instance.tournament_party_data.member, td ) )
				{
					judge = RegulationItemData.Judge.NG;
				}
				list.Add( createRegulationItemData( RegulationDef.RegulationType.Job, td.regulation_job_type, judge ) );
			}
			if( td.regulation_cost != -1 )
			{
				RegulationItemData.Judge judge = RegulationItemData.Judge.OK;
				if( RegulationUtility.checkViolationCost( Singleton<TournamentMain>.instance.tournament_party_data.member, td ) )
				{
					judge = RegulationItemData.Judge.NG;
				}
				list.Add( createRegulationItemData( RegulationDef.RegulationType.Cost, td.regulation_cost, judge ) );
			}
			if( td.regulation_rarity != -1 )
			{
				RegulationItemData.Judge judge = RegulationItemData.Judge.OK;
				if( RegulationUtility.checkViolationRarity( Singleton<TournamentMain>.instance.tournament_party_data.member, td ) )
				{
					judge = RegulationItemData.Judge.NG;
				}
				list.Add( createRegulationItemData( RegulationDef.RegulationType.Rarity, td.regulation_rarity, judge ) );
			}
			// The required-card rule is a string rather than an int, so an empty string stands for
			// no restriction and the string overload below builds the row.
			if( td.regulation_need_card.Length > 0 )
			{
				RegulationItemData.Judge judge = RegulationItemData.Judge.OK;
				if( RegulationUtility.checkViolationNeedCard( Singleton<TournamentMain>.instance.tournament_party_data.member, td ) )
				{
					judge = RegulationItemData.Judge.NG;
				}
				list.Add( createRegulationItemData( RegulationDef.RegulationType.NeedCard, td.regulation_need_card, judge ) );
			}
			if( td.regulation_legion != -1 )
			{
				RegulationItemData.Judge judge = RegulationItemData.Judge.OK;
				if( RegulationUtility.checkViolationLegion( Singleton<TournamentMain>.instance.tournament_party_data.member, td ) )
				{
					judge = RegulationItemData.Judge.NG;
				}
				list.Add( createRegulationItemData( RegulationDef.RegulationType.Legion, td.regulation_legion, judge ) );
			}
			if( td.regulation_card_lv != -1 )
			{
				RegulationItemData.Judge judge = RegulationItemData.Judge.OK;
				if( RegulationUtility.checkViolationCardLevel( Singleton<TournamentMain>.instance.tournament_party_data.member, td ) )
				{
					judge = RegulationItemData.Judge.NG;
				}
				list.Add( createRegulationItemData( RegulationDef.RegulationType.CardLv, td.regulation_card_lv, judge ) );
			}
			
			// The rows go in the order gender, job, cost, rarity, required card, legion, card
			// level.
			regulation_list_.createItemList( list );
		}
		
		private RegulationItemData createRegulationItemData( RegulationDef.RegulationType in_type,
		                                                    int in_sub_id,
		                                                    RegulationItemData.Judge in_judge  )
		{
			// Numeric rules carry their value in sub_id_ and leave need_card_ unset.
			return new RegulationItemData(){ type_ = in_type, sub_id_ = in_sub_id, judge_ = in_judge };
		}

		private RegulationItemData createRegulationItemData( RegulationDef.RegulationType in_type,
		                                                    string in_need_card,
		                                                    RegulationItemData.Judge in_judge  )
		{
			// The required-card rule carries its string in need_card_ and leaves sub_id_ unset.
			return new RegulationItemData(){ type_ = in_type, need_card_ = in_need_card, judge_ = in_judge };
		}
	}
}

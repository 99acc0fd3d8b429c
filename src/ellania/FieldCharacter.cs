/*
 * One member figure on the field. It holds that member's instance ID, order and AI values and
 * shows order and AI on child icons. The group keeps order and AI in step with the slot windows.
 * Taps send the instance ID to party_firld for selection or leader change. setInstanceId also
 * decides visibility and the ban mark.
 */
using UnityEngine;

namespace ellania
{
	namespace Tournament
	{
		namespace Setting
		{
			//! フィールドキャラクター
			public class FieldCharacter : MonoBehaviour
			{
				[SerializeField] private GameObject shadow_;	//<! 影
				[SerializeField] private GameObject ban_;	//<! 禁止マーク
				[SerializeField] private OrderIcon order_icon_;	//<! オーダーアイコン
				[SerializeField] private AIIcon ai_icon_;	//<! AIアイコン
				[SerializeField] private Transform icon_root_;	//<! アイコンの原点
				private long instance_id_;
				private bool leader_flag_;
				private int order_index_; 
				private int ai_index_; 
				
				public long instance_id
				{
					get{ return instance_id_; }
				}
				//! リーダーフラグ
				public bool leader_flag
				{
					get{ return leader_flag_; }
					set{ leader_flag_ = value; }
				}

				public int order_index
				{
					get{ return order_index_;} 
				}

				public int ai_index
				{
					get{ return ai_index_; }
				}

				public OrderIcon order_icon
				{
					get{ return order_icon_;}
				}

				public AIIcon ai_icon
				{
					get{ return ai_icon_; }
				}

				public Transform icon_root
				{
					get{ return icon_root_; }
				}

				//! インスタンスIDのセット
				/* @param[in]	in_instance_id	インスタンスID(-1ならば初期化)*/
				public void setInstanceId(long in_instance_id)
				{
					instance_id_ = in_instance_id;
					// Only -1 hides the figure; 0 and other values leave it active. The ban mark
					// is worked out again on every call.
					gameObject.SetActive(in_instance_id != -1);
					ban_.SetActive(checkBan());
				}
				
				public void setOrder(int in_order_index)
				{
					order_icon_.setOrder(in_order_index);
					order_index_ = in_order_index;
				}

				public void setAI(int in_ai)
				{
					ai_icon_.setAI(in_ai);
					// The icon is turned back on on every set.
					ai_icon_.gameObject.SetActive(true);	//該当がいなければ外されているので
					ai_index_ = in_ai;
				}
				
				public void setAI(string in_ai)
				{
					int icon_index = SettingUtility.converAIStringToInt( in_ai );
					setAI( icon_index );
				}

				//! 押したとき
				public void on_down()
				{
					// An ID of 0 passes this check, unlike the positive-only test in checkBan.
					if (0 <= instance_id_)
					{
						Singleton<SettingMain>.instance.party_firld.setSelectCharacter(instance_id_);
					}
				}

				//! 影を外す
				public void offInfomationObject()
				{
					shadow_.SetActive(false);
				}

				//! キャラクターの規定を守っているのか
				private bool checkBan()
				{ 
					// Only positive IDs are checked, so 0 and negatives never show the ban mark.
					// It uses the same regulation test as the slot windows, with the character
					// looked up in master storage by base_id.
					if(0 < instance_id_)
					{
						CardData temp_data = GameSystem.instance.game_data.getCard(instance_id_);
						CharacterBase base_data =  GameSystem.master_storage.getCharacter(temp_data.base_id);
						return RegulationUtility.checkViolation(temp_data, base_data, Singleton<SettingMain>.instance.tournament_detail);
					}
					return false;
				}

				//! リーダー押した
				private void _pushLeader()
				{
					// Sends instance_id_ whatever its value.
					Singleton<SettingMain>.instance.party_firld.setLeaderInstance(instance_id_);
				}
			}
		}
	}
}

/*
 * Holds the per-slot state of a party member. MapParty sets instance_id and leader_flag, and these
 * methods show or hide the slot's shadow and ban marker and pass presses back to MapParty.
 */
using UnityEngine;
using ellania;

namespace ellania.Map
{
	// MapStateFieldで生成するキャラクターに付いているスクリプト
	public class PartyCharacter : MonoBehaviour
	{
		[SerializeField]
		private GameObject shadow_;
		[SerializeField]
		private GameObject ban_;
		public long instance_id { get; set; }
		[SerializeField]
		private MapParty map_party_;
		private bool leader_flag_ = false;

		public bool leader_flag { get { return leader_flag_; } set { leader_flag_ = value; }}

		// このオブジェクトがクリックされたとき引数の方法で呼ばれる
		public void on_down()
		{
			// Negative ids, such as the -1 empty slot, ignore presses, while 0 and above start a
			// selection.
			if (instance_id >= 0)
			{
				map_party_.setSelectCharacter(instance_id);
			}
		}

		// 影の生成
		public void setShadowEnable(bool enable)
		{
			// Turning the shadow off also hides the ban marker, and turning it on shows both only
			// for ids of 0 and above.
			if (!enable)
			{
				shadow_.SetActive(false);
				setBanEnable(false);
			}
			else
			{
				if (instance_id >= 0)
				{
					shadow_.SetActive(true);
					setBanEnable(true);
				}
				else
				{
					shadow_.SetActive(false);
					setBanEnable(false);
				}
			}
		}

		// 出撃制限
		public void setBanEnable(bool in_active)
		{
			// バンオブジェクトを持っている場合のみ
			if (ban_ != null)
			{
				ban_.SetActive(in_active);
			}
		}
		
		// 情報バルーン非表示
		public void offInfomationObject()
		{
			shadow_.SetActive(false);
		}
	}
}

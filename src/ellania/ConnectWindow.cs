/*
 * Shows one number, the connect limit sent by the group, as sprite digits.
 */
using UnityEngine;


namespace ellania
{
	namespace Tournament
	{
		namespace Setting
		{
			//! コネクト数の制限のウィンドウ
			//ただのプレファブ化するだけのクラス
			public class ConnectWindow : MonoBehaviour
			{
				[SerializeField] private NumberSpriteManager pt_num_;//!<数値

				//! セットPtNum
				/* @param[in]	num	値*/
				public void setPtNum(int num)
				{
					pt_num_.SetNumberSprite(num);
				}
			}
		}
	}
}

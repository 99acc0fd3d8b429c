/*
 * Shows an order number on a button by choosing a sprite named with that number. Unset (-1) uses
 * the 0 sprite.
 */
using UnityEngine;

namespace ellania
{
	namespace Tournament
	{
		namespace Setting
		{
			//! オーダーを保持するクラス
			public class OrderButton : MonoBehaviour
			{
				//画像からスプライトを参照できるので、番号を使ってセットする
				[SerializeField] private tk2dSprite sprite_;

				//! オーダーのセット
				public void setOrder(int in_order)
				{
					//0と-1を統一しようか迷い中
					if(in_order == -1)
					{
						in_order = 0;
					}
					
					sprite_.SetSprite("strongest_BTN_order" + in_order);
				}
			}
		}
	}
}

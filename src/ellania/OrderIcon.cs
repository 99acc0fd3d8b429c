/*
 * Shows the order number as a sprite and hides itself for zero or negative values. main_ is
 * fetched here if still null.
 */
using UnityEngine;

namespace ellania
{
	namespace Tournament
	{
		namespace Setting
		{
			//! アイコンの順をセットするクラス
			public class OrderIcon : BaseIcon
			{
				//! 順をセットする
				public void setOrder(int in_order)
				{
					gameObject.SetActive(in_order > 0);
					
					//順を表示する
					if(0 < in_order)
					{
						//起動時にOnGuiが呼ばれる事もあるので、
						//その場合親と同時に走るため、bigではなく、smallが引かれてしまう対策
						if(null == main_)
						{
							//アイコンの取得
							main_ = gameObject.GetComponent<tk2dSprite>();
						}
						main_.SetSprite("strongest_icon_order" + in_order);
					}
				}
			}
		}
	}
}

/*
 * Sets up a normal gacha item's draw buttons from the number of draws GashaMain.getLotNum reports
 * as affordable.
 */
using UnityEngine;

namespace ellania.Gasha {
public class GashaNormalItem : MonoBehaviour {
	
	[SerializeField] private TextMesh lot_count_ = null;
	[SerializeField] private GameObject button_group_normal_one_ = null;
	[SerializeField] private GameObject button_group_normal_any_ = null;
	[SerializeField] private GameObject lot_button_ = null;
	[SerializeField] private GameObject banner_root_ = null;
	
	//----------------------------------------public
	
	public GameObject banner_root{ get{ return banner_root_; } }

	public void SetItem( GachaPack in_item )
	{		
		int lot_count = Singleton<GashaMain>.instance.getLotNum( in_item );

		// Two or more draws switch to the multi-draw button group and show the count; 0 or 1 keeps
		// the single-draw group.
		bool multi_enable = lot_count >= 2;

		button_group_normal_one_.SetActive( !multi_enable );
		button_group_normal_any_.SetActive( multi_enable );

		if( multi_enable ){
			lot_count_.text = lot_count.ToString();
		}

		//何回引けるかが0ならボタンを無効化
		if( lot_count == 0 ){
			// With no affordable draw, the button's collider is disabled and its sprite grayed, so
			// it cannot be pressed.
			lot_button_.GetComponent<BoxCollider2D>().enabled = false;
			lot_button_.GetComponent<tk2dSprite>().color = Color.gray;
		}
	}
	
	//----------------------------------------private
	
}

}//namespace

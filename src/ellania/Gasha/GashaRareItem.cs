/*
 * Sets up a rare gacha item: it shows the pack's rates and picks the visible draw button group
 * from what the player can afford.
 */
using UnityEngine;


namespace ellania.Gasha{
public class GashaRareItem : MonoBehaviour {

	[SerializeField] private TextMesh lot_count_ = null;
	[SerializeField] private TextMesh[] rate_ = null;
	[SerializeField] private GameObject banner_root_ = null;
	[SerializeField] private GameObject lot_button_ = null;
	[SerializeField] private GameObject button_group_rare_ = null;
	[SerializeField] private GameObject button_group_rare_any_ = null;
	[SerializeField] private GameObject button_group_ticket_ = null;

	//----------------------------------------public

	public GameObject banner_root{ get{ return banner_root_; } }

	public void SetItem( GachaPack in_item )
	{
		// Rates are divided by 100 and truncated, so 2550 shows as 25. The fourth label always
		// shows 0.
		rate_[0].text = ((int)(in_item.rate_r / 100f)).ToString();
		rate_[1].text = ((int)(in_item.rate_sr / 100f)).ToString();
		rate_[2].text = ((int)(in_item.rate_ssr / 100f)).ToString();
		rate_[3].text = "0";
		
		button_group_rare_.SetActive( true );
		button_group_rare_any_.SetActive( false );
		button_group_ticket_.SetActive( false );

		int lot_count = Singleton<GashaMain>.instance.getLotNum( in_item );
		if( lot_count == 0 ){
			lot_button_.GetComponent<BoxCollider2D>().enabled = false;
			lot_button_.GetComponent<tk2dSprite>().color = Color.gray;
		} else {

			// When draws can be paid with ticket id 7, the ticket button group replaces the rare
			// one.
			int t_lot = Singleton<GashaMain>.instance.getLotNumByTicket( in_item, 7 );
			if( t_lot > 0 ){
				button_group_rare_.SetActive( false );
				button_group_ticket_.SetActive( true );
			}
		}
	}
}

}//namespace

/*
 * Places one character icon for each filled party slot in a two-column grid under icon_root_.
 */
using UnityEngine;

namespace ellania.Tournament
{
	/// <summary>
	/// 詳細ウィンドウの「パーティ」表示を管理する.
	/// </summary>
	public class DetailParty : MonoBehaviour
	{
		[SerializeField] Transform	icon_root_;
		[SerializeField] GameObject	icon_prefab_;
		[SerializeField] Vector2	icon_space_;

		public void setup( TournamentPartyData in_tournament_party_data )
		{
			// Slots holding an id of zero or less, or whose card is missing or has no base id, are
			// skipped, but they still use up their grid position.
			for( int i = 0; i < in_tournament_party_data.member.Length; ++i ){
				long instance_id = in_tournament_party_data.member[i];
				if( instance_id > 0 ){
					var data = GameSystem.instance.game_data.getCard( instance_id );
					if( data != null && data.base_id > 0 ){
						createMemberIcon( i, data.base_id );
					}
				}
			}
		}

		private void createMemberIcon( int in_index,
		                              int in_base_id )
		{
			GameObject icon_prefab_object = Instantiate( icon_prefab_ ) as GameObject;
			icon_prefab_object.transform.parent = icon_root_;
			// Even slots go right and odd slots go left by half of icon_space_.x, and rows step
			// down by icon_space_.y through integer division. With space (100, 80): slot 0 is (50,
			// 80), slot 1 is (-50, 80), slot 2 is (50, 0), slot 4 is (50, -80).
			icon_prefab_object.transform.localPosition
				= new Vector3((in_index%2==0)?icon_space_.x/2f:-icon_space_.x/2f,// X.
				              (1-in_index/2)*icon_space_.y,// Y.
				              0f);
			ItemIcon icon = icon_prefab_object.GetComponent<ItemIcon>();
			icon.setItem( GameDef.PRIZE_TYPE_CHARACTER, in_base_id );
		}
	}
}

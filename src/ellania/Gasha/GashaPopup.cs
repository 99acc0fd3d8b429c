/*
 * Builds the text of the gacha confirmation popups by filling a format string, chosen by popup
 * type, with the data GashaMain holds for the current pack or ring shop entry.
 */
using UnityEngine;


namespace ellania.Gasha{
public class GashaPopup : MonoBehaviour {

	public enum Type{
		Lot = 0,
		LotNormal,
		RingItem,
		RingChara,
		LotAny,
		GashaToBox,
		RingToBox,
		ShortageCP
	}

	/// <summary>
	/// Format strings indexed by the integer value of Type, so their order must match the enum.
	/// </summary>
	[SerializeField] string[] message_ = null;

	//----------------------------------------public

	public string getMessage( Type type )
	{
		string message = string.Empty;

		switch( type ){
		case Type.Lot:
		case Type.LotNormal:
		case Type.LotAny:
			{
				GachaPack pack = Singleton<GashaMain>.instance.gacha_pack;
				// The group that pays for the draw decides the item name, the unit and the price
				// shown.
				int g_no = Singleton<GashaMain>.instance.getLotGNo( pack );

				string item_name = ( g_no == 1 ) ? GashaUtility.getItemNameG1( pack ) : GashaUtility.getItemNameG2( pack );
				string unit_name = ( g_no == 1 ) ? GashaUtility.getUnitNameG1( pack ) : GashaUtility.getUnitNameG2( pack );
				int ticket_num = ( g_no == 1 ) ? pack.g1_point : pack.g2_point;

				if( type == Type.Lot ){
					message = string.Format( message_[(int)type], pack.name, item_name, ticket_num, unit_name );
				} else {
					int gasha_count = Singleton<GashaMain>.instance.gasha_count;
					// For Raid and Normal the cost is the price times gasha_count: a price of 5
					// and a count of 3 give 15.
					int cost = ticket_num * gasha_count;
					// Types other than Raid and Normal always show a count of 10, and their pack's
					// point is already the price of those ten draws, as the draw button shows it.
					if( Singleton<GashaMain>.instance.gasha_type != GashaDef.GashaType.Raid && Singleton<GashaMain>.instance.gasha_type != GashaDef.GashaType.Normal ){
						gasha_count = 10;
						cost = ticket_num;
					}
					message = string.Format( message_[(int)type], pack.name, item_name, cost, unit_name, gasha_count );
				}

				//ウルトラガシャは補足
				if( pack.message_top_id == (int)GashaDef.MessageTopId.Bonus ){
					// Packs whose top message id is Bonus get a fixed note appended.
					message += "\n\n※ガシャのおまけはプレゼントボックスへ送られます。";
				}
			}
			break;
		case Type.RingItem:
		case Type.RingChara:
			{
				ShopItemData data = Singleton<GashaMain>.instance.item_data;
				// Ring popups show the first item's name and amount with the entry's price.
				// item_data must be set first, as GashaRingItem.onClick does.
				ShopItemInfo info = data.item_list[0];
				message = string.Format( message_[(int)type], info.name, info.num, data.price );
			}
			break;
		default:
			// Every other type shows its string unchanged.
			message = message_[(int)type];
			break;
		}

		return message;
	}

}//class

}//namespace

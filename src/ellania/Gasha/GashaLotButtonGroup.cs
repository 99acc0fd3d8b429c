/*
 * Fills each draw button in a group from the banner's packs. Normal and Raid banners fill every
 * button from pack 0, while other banners use one pack per button.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Gasha
{
    public class GashaLotButtonGroup : MonoBehaviour
    {
        [SerializeField]
        private GashaLotButton[] button_;

        public void setItem( List<GachaPack> in_packs, GashaDef.GashaType gasha_type )
        {
            bool is_one = gasha_type == GashaDef.GashaType.Normal || gasha_type == GashaDef.GashaType.Raid;

            int good_value = 0;
            if( !is_one )
            {
                // Saving of the multi pack compared with ten single draws: a single cost of 50 and
                // a multi cost of 450 gives 50*10 - 450 = 50.
                if( in_packs.Count > 1 ) good_value = in_packs[0].g1_point*10 - in_packs[1].g1_point;
            }
            for( int i = 0; i < button_.Length; ++i )
            {
                GachaPack pack = is_one ? in_packs[ 0 ] : in_packs[ i ];
                // getLotGNo picks which cost set (g1 or g2) the pack uses, and the type, ticket id
                // and point are all read from that set.
                int pack_g_no = Singleton<GashaMain>.instance.getLotGNo( pack );

                int type = (pack_g_no == 1) ? pack.g1_type : pack.g2_type;
                int item_id = (pack_g_no == 1) ? pack.g1_ticket_id : pack.g2_ticket_id;
                int point = (pack_g_no == 1) ? pack.g1_point : pack.g2_point;


                int prize_type = GashaUtility.convertPointToPrizeType( type );


                int lot_num = Singleton<GashaMain>.instance.getLotNum( pack );
                bool enabled = (lot_num > 0);

                // On banners that are not Normal or Raid, the second button always shows a count
                // of 10 and every button stays enabled.
                if(!is_one && i == 1) lot_num = 10;

                if(!is_one) enabled = true;

                if(i == 0 || !is_one)
                {
                    button_[ i ].setItem( pack, prize_type , item_id, point , lot_num, good_value, enabled );
                }else
                {
                    // Buttons after the first on Normal and Raid banners show the total cost: a
                    // point of 50 with 5 lots shows 250.
                    button_[ i ].setItem( pack, prize_type , item_id, point*lot_num , lot_num, good_value, enabled );
                }
            }
        }

    }
}

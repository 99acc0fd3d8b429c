/*
 * Data for one row of the gacha info view: a kind (plain info or one of two ring kinds), plus the
 * character id, point count, pack and shop item that kind may use.
 */
using UnityEngine;

namespace ellania.Gasha
{
    public class GashaInfoData
    {
        public enum Type
        {
            Info,
            RingChara,
            RingGasha,
        }
        public int base_id_;
        public Type type_;
        public int point_;
        public GachaPack pack_;
        public ShopItemData item_data_;
    }
}

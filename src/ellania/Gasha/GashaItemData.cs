/*
 * Pairs a banner's gacha packs with the character ids featured on it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Gasha
{
    public class GashaItemData
    {
        public List<GachaPack> pack_= new List<GachaPack>();
        public List<int> pickup_ = new List<int>();
    }
}

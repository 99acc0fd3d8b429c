/*
 * Describes one explanation row: which kind to show, its index, and the gacha pack that supplies
 * its rate or lineup data.
 */
using UnityEngine;

namespace ellania.Gasha
{
    public class GashaExplainData
    {
        public enum Type
        {
            Explain,
            RateInfo,
            EmissionList,
        }
        public Type type_;
        public int index_;
        public GachaPack pack_;
    }
}

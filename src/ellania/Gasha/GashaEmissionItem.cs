/*
 * Fills one line of a gacha lineup list with the entry's name and a row of stars, one star for
 * each point of rarity.
 */
using UnityEngine;

namespace ellania.Gasha
{
    public class GashaEmissionItem : MonoBehaviour
    {
        [SerializeField]
        private TextMesh star_;

        [SerializeField]
        private TextMesh name_;

        public void setItem( GachaLineup in_line_up )
        {
            setStar( in_line_up.rarity );
            name_.text = in_line_up.name;
        }
        /// <summary>
        /// Rarity 3 gives three stars; zero or a negative rarity leaves the text empty.
        /// </summary>
        private void setStar( int rarity )
        {
            string stars = string.Empty;
            for( int i = 0; i < rarity; ++i )
            {
                stars += "★";
            }
            star_.text = stars;
        }
    }
}

/*
 * Fills a boss title panel from BossInfoMain. The battle data supplies the boss icon, name and
 * message, and the selected quest supplies AP and level. The cached rank id picks a rank sprite
 * and a label colour. BossInfoTitle extends setData and calls this version first.
 */
using UnityEngine;

namespace ellania{
namespace Boss {
    public class BossInfoTitleBase : MonoBehaviour
    {
        [SerializeField]
        tk2dSprite icon_;
        [SerializeField]
        tk2dSprite rank_;
        [SerializeField]
        tk2dSprite rank_label_;

        [SerializeField]
        TextMesh text_ap_;
        [SerializeField]
        TextMesh text_lv_;

        [SerializeField]
        TextMesh text_title_;
        [SerializeField]
        TextMesh text_message_;

        public virtual void setData()
        {
            BossBattleData boss_data = Singleton<BossInfoMain>.instance.battle_data;
            QuestData quest_data = Singleton<BossInfoMain>.instance.select_quest_data;
            // The cached rank id is 1-based, and subtracting 1 gives the index for the sprite name
            // and the colour array. For example, rank id 1 becomes boss_font_degree00 and the
            // first colour.
            int rank_id = (Singleton<BossInfoMain>.instance.getCacheRankID() - 1);

            setBossIcon(boss_data.boss_character_id);

            text_title_.text = boss_data.boss_name;
            text_message_.text = boss_data.message;

            text_ap_.text = quest_data.ap.ToString();
            text_lv_.text = quest_data.level.ToString();

            setRank(rank_id);
            setRankLabel(rank_id);
        }

        void setBossIcon( int in_boss_id)
        {
            // The id is zero-padded to eight digits, so 42 becomes icon00000042.
            icon_.spriteId = icon_.GetSpriteIdByName("icon" + in_boss_id.ToString("D8"));
        }

        void setRank(int rank)
        {
            rank_.spriteId = rank_.GetSpriteIdByName("boss_font_degree" + rank.ToString("D2"));
        }

        void setRankLabel(int rank)
        {
            Color[] colors = new Color[]
            {
                new Color(1f,234f / 255f,0,191f / 255f),
                new Color(1f,162f / 255f,0,191f / 255f),	
                new Color(1f,66f / 255f,0,191f / 255f)	
            };

            // Only indices 0 to 2 exist, so any other rank id throws IndexOutOfRangeException.
            rank_label_.color = colors[rank];
        }
    }
}
}

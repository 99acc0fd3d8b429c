/*
 * Picks up to five cards from the game data card list and places them into a party.
 * selectAutoMember sorts a copy of the list by level, then rarity, then id. It builds a pick list
 * in up to two passes of setupAutoMember, resets the party's nonzero slots to -1, and refills them
 * through fillAutoMember. changeLeader then chooses the leader. The running cost and the job_count
 * array carry over from the first pass to the second, so both passes share one budget and one set
 * of counts. Slots that start at 0 are never filled.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace ellania.Setting
{

    static public class AutoMemberUtility
    {
        private const int try_count_ = 10;

        /// <summary>
        /// job_count is sized to this value, and checkAutoMember rejects any job_type of 4 or more,
        /// so indexing job_count stays in range.
        /// </summary>
        private const int job_max_ = 4;

        static public void selectAutoMember(PartyData in_party_data, int in_cost_max)
        {
            List < CardData > temp_list = new List < CardData >();
            // The list is copied so the sort reorders only this local list, not the game data
            // list.
            temp_list.AddRange(GameSystem.instance.game_data.card_list_);
            temp_list.Sort(compareLevelRarity);

            List<CardData> temp_auto = new List<CardData>();
            int current_cost = 0;
            int[] job_count = new int[job_max_];

            // In the first pass a job type may hold at most two picks. current_cost is passed by
            // value, so the updated total comes back only through the return value.
            current_cost = setupAutoMember(temp_list, temp_auto, job_count, current_cost, in_cost_max, true);

            // The second pass runs only if fewer than five cards were picked. It drops the job
            // limit and resumes with the same cost and counts, and cards already picked are
            // skipped by the duplicate checks.
            if (temp_auto.Count < 5)
            {
                current_cost = setupAutoMember(temp_list, temp_auto, job_count, current_cost, in_cost_max, false);
            }



            // Each nonzero slot becomes -1, which marks it open for fillAutoMember; slots holding
            // 0 stay 0.
            for (int i = 0; i < in_party_data.member.Length; ++i)
            {
                if(in_party_data.member[i] != 0)
                {
                    in_party_data.member[i] = -1;
                }
            }
            // Even slots take job type 1 cards first, then odd slots take any job, then even slots
            // still open take any job. For example, with six open slots and five picks, slots 0, 2
            // and 4 get job-1 cards where there are enough, and odd slots get the next unused
            // picks in list order. Any slot left when the picks run out stays -1.
            fillAutoMember(0, 2, 1, in_party_data, temp_auto);
            fillAutoMember(1, 2, -1, in_party_data, temp_auto);
            fillAutoMember(0, 2, -1, in_party_data, temp_auto);

            changeLeader(in_party_data);
        }







        /// <summary>
        /// Walks the sorted list and takes each eligible card that is not yet picked and shares no
        /// deck_group_id with a pick, stopping at five. For example, with a budget of 20 and costs
        /// 8, 8, 5, 4 in order: 8 makes 8, 8 makes 16, 5 is rejected at 21, and 4 makes 20.
        /// </summary>
        static private int setupAutoMember(List<CardData> in_card_list, List<CardData> in_member_list, int[] in_job_count, int in_current_cost, int in_cost_max, bool is_job_limit)
        {
            foreach (CardData data in in_card_list)
            {
                CharacterBase chara = GameSystem.master_storage.getCharacter(data.base_id);
                if (checkAutoMember(data, chara, in_current_cost, in_cost_max))
                {
                    if (in_member_list.IndexOf(data) < 0 &&
                        !checkExistMember(data, chara, in_member_list))
                    {
                        if (!is_job_limit ||
                    in_job_count[chara.job_type] < 2)
                        {
                            in_current_cost += chara.cost;
                            ++in_job_count[chara.job_type];
                            in_member_list.Add(data);
                            if (in_member_list.Count >= 5)
                            {
                                break;
                            }
                        }
                    }
                }
            }

            return in_current_cost;
        }
        /// <summary>
        /// Only a character card qualifies, and only if its character exists, job_type is in range,
        /// not_battle is 0, checkOtherSet is false and it still fits the cost. For example, with
        /// cost 12 used of 20, a cost 9 card fails and a cost 8 card passes.
        /// </summary>
        static private bool checkAutoMember(CardData in_card_data, CharacterBase in_character_data, int in_current_cost, int in_cost_max)
        {
            return
                in_character_data != null &&
                in_card_data.card_type == GameDef.CARD_TYPE_CHARACTER &&
                in_character_data.job_type < job_max_ &&
                in_character_data.not_battle == 0 &&
                !CardUtility.checkOtherSet(in_card_data.card_id, true) &&
                (in_character_data.cost + in_current_cost) <= in_cost_max;
        }
        /// <summary>
        /// Returns true if any pick's character has the same deck_group_id, so one group never
        /// supplies two picks. Picks already passed checkAutoMember, which rejects a null
        /// character.
        /// </summary>
        static private bool checkExistMember(CardData in_card_data, CharacterBase in_character_data, List<CardData> in_member_list)
        {
            foreach(CardData temp_data in in_member_list)
            {
                CharacterBase temp_chara = GameSystem.master_storage.getCharacter(temp_data.base_id);
                if (temp_chara.deck_group_id == in_character_data.deck_group_id)
                {
                    return true;
                }   
            }

            return false;
        }

        /// <summary>
        /// Visits slots from in_pos_start in steps of in_pos_plus. Each slot still at -1 gets the
        /// first card in list order whose job matches and whose card_id is not already in the
        /// party; a negative in_job_type matches any job.
        /// </summary>
        static private void fillAutoMember(int in_pos_start, int in_pos_plus, int in_job_type, PartyData in_party_data, List<CardData> in_member_list)
        {
            for (int i = in_pos_start; i < in_party_data.member.Length; i += in_pos_plus)
            {
                if(in_party_data.member[i] != -1)
                {
                    continue;
                }
                foreach(CardData temp_card in in_member_list)
                {
                    var chara = GameSystem.master_storage.getCharacter(temp_card.base_id);
                    if(in_job_type < 0 ||
                        chara.job_type == in_job_type)
                    {
                        int find_index = Array.IndexOf(in_party_data.member, temp_card.card_id);
                        if (find_index < 0)
                        {
                            in_party_data.member[i] = temp_card.card_id;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swaps in_try_count random pairs among the slots at in_pos_start, +2 and +4, because
        /// Random.Range(0, 3) returns 0, 1 or 2. The party therefore needs at least in_pos_start +
        /// 5 slots.
        /// </summary>
        static private void shufflePosMember(int in_pos_start, int in_try_count, PartyData in_party_data)
        {
            for (int i = 0; i < in_try_count; ++i )
            {
                int pos_src = (in_pos_start + UnityEngine.Random.Range(0, 3) * 2);
                int pos_dst = (in_pos_start + UnityEngine.Random.Range(0, 3) * 2);
                long temp = in_party_data.member[pos_src];
                in_party_data.member[pos_src] = in_party_data.member[pos_dst];
                in_party_data.member[pos_dst] = temp;
            }
            
        }
        /// <summary>
        /// Among slots holding a value above 0, the card with the highest level leads, and ties go
        /// to the lower card_id. For example, level 30 with id 12, then level 45 with id 40, then
        /// level 45 with id 7 ends on id 7. If no card's level exceeds 0, leader_index stays -1
        /// unless a card_id is below 0.
        /// </summary>
        static private void changeLeader(PartyData in_party_data)
        {
            int leader_level = 0;
            long leader_instance_id = 0;
            int leader_index = -1;

            for (int i = 0; i < in_party_data.member.Length; ++i )
            {
                if(in_party_data.member[i] > 0)
                {
                    CardData temp_data = GameSystem.instance.game_data.getCard(in_party_data.member[i]);

                    if(temp_data.level > leader_level)
                    {
                        leader_level = temp_data.level;
                        leader_instance_id = temp_data.card_id;
                        leader_index = i;
                    }
                    else if(temp_data.level == leader_level)
                    {
                        if(temp_data.card_id < leader_instance_id)
                        {
                            leader_instance_id = temp_data.card_id;
                            leader_index = i;
                        }

                    }





                }
            }

            in_party_data.leader_index = leader_index;

        }



        /// <summary>
        /// Orders cards by higher level, then higher rarity, then lower card_id. With distinct ids
        /// this is a total order, so the unstable List.Sort gives the same result every time.
        /// </summary>
        static int compareLevelRarity(CardData a, CardData b)
        {
            int result = _compareLevel(a, b);
            if (result == 0)
            {
                result = _compareRarity(a, b);
                if (result == 0)
                {
                    result = _compareInstanceId(a, b);
                }
            }
            return result;
        }

        /// <summary>
        /// Comparing rather than subtracting yields -1, 0 or 1 with no risk of the difference
        /// overflowing.
        /// </summary>
        static int _compareInstanceId(CardData a, CardData b)
        {
            if (a.card_id < b.card_id)
            {
                return -1;
            }
            if (a.card_id > b.card_id)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Subtracting a from b puts higher levels first; for example, a at 50 and b at 30 gives
        /// -20, so a sorts ahead.
        /// </summary>
        static int _compareLevel(CardData a, CardData b)
        {
            return b.level - a.level;
        }

        /// <summary>
        /// Cards whose character is missing from master data sort after those that have one;
        /// otherwise higher rarity comes first.
        /// </summary>
        static int _compareRarity(CardData a, CardData b)
        {
            var a_chara = GameSystem.master_storage.getCharacter(a.base_id);
            var b_chara = GameSystem.master_storage.getCharacter(b.base_id);

            if (a_chara == null && b_chara == null)
            {
                return 0;
            }
            if (a_chara == null)
            {
                return 1;
            }
            if (b_chara == null)
            {
                return -1;
            }

            return b_chara.rarity - a_chara.rarity;
        }
    }
}

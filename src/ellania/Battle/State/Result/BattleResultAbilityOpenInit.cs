/*
 * Decides whether an ability-unlock banner should appear for the current result entry, and fills
 * the shared result_ability_open object with what the banner shows. The entry is chosen by
 * result_ability_open.card_id, an index into the server response's card_before and card_after
 * arrays. The before and after open_ability_num values give the ability slot, and the character's
 * name plus the ability's name form the message. Quest results add a fallback for an ability
 * unlocked on the quest character when no listed card carries it. If there is something to show,
 * Init is called and its callback raises Open; otherwise the state finishes.
 */
using HutongGames.PlayMaker;

namespace ellania.Battle.State.Result
{
    [ActionCategory("BattleResultAbilityOpen")]
    public class BattleResultAbilityOpenInit : FsmStateAction
    {
        // =======================================================================
        // 変数の宣言
        // =======================================================================
        private BattleAbilityOpenResult result_ability_open_;
        bool is_open_;


        // =======================================================================
        // Public関数
        // =======================================================================
        public override void OnEnter()
        {
            result_ability_open_ = BattleScene.instance.battle_result.result_ability_open;
            // Cleared on each entry so that a value left from an earlier pass through this state
            // cannot raise Open.
            is_open_ = false;

            if (BattleScene.instance.rule_data.raid_ == true)
            {
                RaidResultResponse l_response_data = BattleScene.instance.battle_result.raid_response_data;
                // 解放
                if (result_ability_open_.card_id < l_response_data.card_after.Length)
                {
                    CardData l_before_data = l_response_data.card_before[result_ability_open_.card_id];
                    CardData l_after_data = l_response_data.card_after[result_ability_open_.card_id];

                    CharacterBase l_character = GameSystem.master_storage.getCharacter(l_after_data.base_id);
                    result_ability_open_.character_id = l_character.base_id;
                    // ability_num holds the count opened before the battle, and that count also
                    // selects the slot being opened: 0 picks ability_id_1 and any other value
                    // picks ability_id_2. Example: a before count of 0 and an after count of 1 put
                    // ability_id_1's name in the message.
                    result_ability_open_.ability_num = l_before_data.open_ability_num;
                    result_ability_open_.open_ability_num = l_after_data.open_ability_num;

                    // アビリティ開放文字列
                    int l_ability_id = result_ability_open_.ability_num == 0 ? l_character.ability_id_1 : l_character.ability_id_2;
                    AbilityBase l_ability = GameSystem.master_storage.getAbility(l_ability_id);
                    result_ability_open_.ability_message = l_character.name + "のアビリティ\n" + l_ability.name + "！が開放されました！";

                    // The message is built even when nothing changed; only a differing open count
                    // turns is_open_ on, so an unchanged card ends in Finish below.
                    if (l_before_data.open_ability_num != l_after_data.open_ability_num)
                    {
                        is_open_ = true;
                    }
                }
            }
            else
            {
                // Quest results repeat the per-card branch above against response_data. The
                // open_ability_id branch runs only once card_id has reached card_after.Length,
                // that is, after every card index has been checked.
                QuestResultResponse l_response_data = BattleScene.instance.battle_result.response_data;

                // 解放
                if (result_ability_open_.card_id < l_response_data.card_after.Length)
                {
                    CardData l_before_data = l_response_data.card_before[result_ability_open_.card_id];
                    CardData l_after_data = l_response_data.card_after[result_ability_open_.card_id];

                    CharacterBase l_character = GameSystem.master_storage.getCharacter(l_after_data.base_id);
                    result_ability_open_.character_id = l_character.base_id;
                    result_ability_open_.ability_num = l_before_data.open_ability_num;
                    result_ability_open_.open_ability_num = l_after_data.open_ability_num;

                    // アビリティ開放文字列
                    int l_ability_id = result_ability_open_.ability_num == 0 ? l_character.ability_id_1 : l_character.ability_id_2;
                    AbilityBase l_ability = GameSystem.master_storage.getAbility(l_ability_id);
                    result_ability_open_.ability_message = l_character.name + "のアビリティ\n" + l_ability.name + "！が開放されました！";

                    if (l_before_data.open_ability_num != l_after_data.open_ability_num)
                    {
                        is_open_ = true;
                    }
                }
                else if (l_response_data.open_ability_id != 0)
                {
                    // 装備キャラチェック
                    bool l_equip_check = false;
                    // Checks every card's character for ability_id_1 or ability_id_2 equal to
                    // open_ability_id; any match keeps l_equip_check true and suppresses the
                    // banner from this branch.
                    for (int i = 0; i < l_response_data.card_after.Length; i++) {
                        CardData l_after_data = l_response_data.card_after[i];

                        CharacterBase l_character = GameSystem.master_storage.getCharacter(l_after_data.base_id);
                        if (l_response_data.open_ability_id == l_character.ability_id_1 ||
                            l_response_data.open_ability_id == l_character.ability_id_2) {
                            l_equip_check = true;
                        }
                    }

                    // 装備キャラに無いアビリティは、使用キャラのアビリティ解放演出を表示
                    if (l_equip_check == false) {
                        is_open_ = true;
                        // The banner uses quest_character_id, and the slot is inferred by
                        // comparing open_ability_id with that character's ability_id_1: a match
                        // reports a step from 0 to 1 open abilities, and anything else a step from
                        // 1 to 2.
                        CharacterBase l_character = GameSystem.master_storage.getCharacter(l_response_data.quest_character_id);
                        result_ability_open_.character_id = l_response_data.quest_character_id;

                        // 取得したアビリティが1か2どちらか特定。表示順が入れ替わってるキャラもいる
                        if (l_character.ability_id_1 == l_response_data.open_ability_id) {
                            // 1枚目（追加時0枚だった + 取得）
                            result_ability_open_.ability_num = 0;
                            result_ability_open_.open_ability_num = 1;
                        } else {
                            // 2枚目
                            result_ability_open_.ability_num = 1;
                            result_ability_open_.open_ability_num = 2;
                        }

                        // The name comes straight from open_ability_id rather than from the slot
                        // number chosen above.
                        AbilityBase l_ability = GameSystem.master_storage.getAbility(l_response_data.open_ability_id);
                        result_ability_open_.ability_message = l_character.name + "のアビリティ\n" + l_ability.name + "！が開放されました！";
                    }
                }
            }

            // Init receives EndCallback, so Open fires only after Init calls back; with nothing to
            // show, Finish ends the state in the same frame instead.
            if (is_open_ == true)
            {
                result_ability_open_.Init(EndCallback);
            }
            else
            {
                Finish();
            }
        }


        // =======================================================================
        // Private関数
        // =======================================================================
        private void EndCallback()
        {
            // Open is a separate event from FINISHED, so the FSM can route the banner path apart
            // from the path with nothing to show.
            Fsm.Event("Open");
        }
    }
}

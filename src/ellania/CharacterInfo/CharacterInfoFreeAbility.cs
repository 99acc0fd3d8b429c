/*
 * Fills a character's free ability slots. free_ability_button_ and free_slot_ are parallel arrays
 * indexed by slot. setCharacter hides every button at or beyond the character's max_slot and
 * refreshes the rest through resetSlot. resetSlot configures a button by screen mode.
 * AwakeningView shows each slot as an empty, invalid type icon. FriendView reads the ability id
 * stored in the slot and shows it without making it usable. Other modes look up the owned card,
 * set validity from it, and lock unopened slots.
 */
using UnityEngine;

namespace ellania.CharacterInfo
{
    public class CharacterInfoFreeAbility : MonoBehaviour
    {
        [SerializeField] CharacterInfoFreeButton[] free_ability_button_;
        [SerializeField] GameObject[] free_slot_;
        CardData card_data_;

        public void setEnableUI(bool enabled)
        {
            foreach(CharacterInfoFreeButton button in free_ability_button_)
            {
                button.setEnable(enabled);
            }
        }

        public void setCharacter(CardData card_data)
        {
            card_data_ = card_data;
            ComponentEnableController<BoxCollider2D>.setForcedEnableAll(gameObject, true);
            // A null slot array forces max_slot to 0, which hides every button. With max_slot 3
            // and five buttons, indices 3 and 4 are hidden.
            int max_slot = GameSystem.master_storage.getCharacter(card_data.base_id).max_slot;
            if (card_data.slot == null)
            {
                max_slot = 0;
            }
            for (int i = 0; i < free_ability_button_.Length; i++)
            {
                if (i >= max_slot)
                {
                    free_ability_button_[i].setValid(false);
                    free_ability_button_[i].gameObject.SetActive(false);
                    free_slot_[i].SetActive(false);
                    continue;
                }
                // In most modes the slot holds a card instance id. In FriendView the ability id is
                // used instead, and resetSlot reads it as an ability id.
                long instance_id = card_data.slot[i].card_id;
                if (Singleton<CharacterInfoMain>.instance.parameter.mode == CharacterInfoData.Mode.FriendView)
                {
                    instance_id = card_data.slot[i].ability.ability_id;
                }
                resetSlot(i, instance_id);
            }
        }

        /// <summary>
        /// Returns the first valid button index, or -1 if no button is valid.
        /// </summary>
        public int getLeastValidButtonIndex()
        {
            for (int i = 0; i < free_ability_button_.Length; i++)
            {
                if (free_ability_button_[i].valid)
                {
                    return i;
                }
            }
            return -1;
        }

        public void setCursor(int slot_index)
        {
            for (int i = 0; i < free_ability_button_.Length; i++)
            {
                free_ability_button_[i].setCursor(i==slot_index);
                // setEnable(true) only re-enables colliders on valid buttons, so the cursor move
                // leaves invalid slots unclickable.
                free_ability_button_[i].setEnable(true);
            }
        }

        public void resetSlot(int slot_index, long instance_id)
        {
            const bool JUDGEMENT_TRUE = true;
            CharacterInfoFreeButton button = free_ability_button_[slot_index];
            if (Singleton<CharacterInfoMain>.instance.parameter.mode == CharacterInfoData.Mode.AwakeningView)
            {
                button.setType(card_data_.slot[slot_index].type);
                button.setFree();
                button.setValid(false);
                button.setLock(false);
            }
            else if (Singleton<CharacterInfoMain>.instance.parameter.mode == CharacterInfoData.Mode.FriendView)
            {
                // In this mode the long value is an ability id and is narrowed to int.
                int ability_id = (int)instance_id;
                AbilityBase ability = GameSystem.master_storage.getAbility(ability_id);
                CardData card_data = new CardData();
                card_data.card_type = CardData.CardType.Ability;
                card_data.base_id = ability_id;
                button.setNormal();
                button.setLock(card_data_.slot[slot_index].is_slot_open == 0);
                button.ability = ability;

                // A positive id means the slot is filled; 0 or below is drawn as an empty slot of
                // the slot's type.
                if (instance_id > 0)
                {
                    button.setItem(ability_id, card_data);
                }
                else
                {
                    button.setType(card_data_.slot[slot_index].type);
                    button.setFree();
                }
                // Friend slots always end invalid, so none of them responds to taps.
                button.setValid(false);
            }
            else
            {
                if (instance_id > 0)
                {
                    CardData card_data = GameSystem.instance.game_data.getCard(instance_id);
                    int ability_id = card_data.base_id;
                    // When a character card sits in a slot, its ability is that character's
                    // friendship ability and not the card's own base id.
                    if (card_data.card_type == CardData.CardType.Character)
                    {
                        ability_id = GameSystem.master_storage.getCharacter(card_data.base_id).friendship_ability_id;
                    }
                    AbilityBase ability = GameSystem.master_storage.getAbility(ability_id);
                    button.setNormal();
                    button.setValid(true);
                    button.ability = ability;

                    button.setItem(ability_id, card_data);
                }
                else
                {
                    button.setType(card_data_.slot[slot_index].type);
                    button.setFree();
                    // An empty slot becomes valid, and so selectable, when ability_list_holder
                    // reports a character or an ability for this slot index.
                    button.setValid(Singleton<CharacterInfoMain>.instance.ability_list_holder.checkCharacter(slot_index) || (Singleton<CharacterInfoMain>.instance.ability_list_holder.checkAbility(slot_index) == JUDGEMENT_TRUE));
                }
                // The lock is cleared first so the unopened check below can reapply it.
                button.setLock(false);

                // An unopened slot overrides everything above: it is always invalid, and the lock
                // icon shows only when the character's not_base is 0.
                if (card_data_.slot[slot_index].is_slot_open == 0)
                {
                    button.setValid(false);
                    button.setLock(GameSystem.master_storage.getCharacter(card_data_.base_id).not_base == 0);
                }
            }
        }
    }
}

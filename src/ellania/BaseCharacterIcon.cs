/*
 * Fills a character panel from a CardEntity. A detail widget and a list icon both receive the
 * entity, the icon's load callback is added to the game's icon manager, and a download is started.
 * Six text meshes then show the name plus hp, atk, def, rec and guts. setWindow shows the real
 * stats and setNoneWindow shows the name with every stat masked. Both store the entity first, so
 * the card_entity getter returns whatever was shown last.
 */
using UnityEngine;
using ellania;

namespace ellania
{
    public class BaseCharacterIcon : MonoBehaviour
    {
        [SerializeField]
        private TextMesh name_;

        [SerializeField]
        private TextMesh hp_;
        
        [SerializeField]
        private TextMesh atk_;
        
        [SerializeField]
        private TextMesh def_;
        
        [SerializeField]
        private TextMesh rec_;

        [SerializeField]
        private TextMesh guts_;

        [SerializeField]
        private CharacterInfomation chara_info_;

        [SerializeField]
        private ListCharacterIcon chara_icon_;

        [SerializeField]
        private string[] window_style_sprite_name_;

        /// <summary>
        /// Holds the entity passed to the last setter call, and stays null until either setter
        /// runs.
        /// </summary>
        private CardEntity card_entity_;
        public CardEntity card_entity
        {
            get
            {
                return card_entity_;
            }
        }

        public void setWindow(CardEntity in_card_entry)
        {
            card_entity_ = in_card_entry;
            _setCharacter(card_entity_);
        }

        public void setNoneWindow(CardEntity in_card_entity)
        {
            card_entity_ = in_card_entity;
            _setNoneCharacter(card_entity);
        }

        private void _setCharacter(CardEntity in_card_entity)
        {
            chara_info_.setInfomation(in_card_entity);
            
            chara_icon_.setCharacter(in_card_entity);
            
            IconManager icon_manager = GameSystem.instance.icon_manager;
            // owner is set before the callback is registered and the download starts, so it is
            // already in place whenever the callback runs.
            chara_icon_.owner = gameObject;

            
            icon_manager.addUpdateCallback(chara_icon_.loadCallback);
            icon_manager.download();

            CardData card = in_card_entity.base_;
            name_.text = in_card_entity.chara_.name;
            hp_.text = card.hp.ToString();
            atk_.text = card.atk.ToString();
            def_.text = card.def.ToString();
            rec_.text = card.rec.ToString();
            guts_.text = card.guts.ToString();
        }

        private void _setNoneCharacter(CardEntity in_card_entity)
        {
            // Level is forced to 1 on the entity before the detail widget reads it, so the masked
            // view always shows level 1.
            in_card_entity.base_.level = 1;
            chara_info_.setInfomation(in_card_entity);

            chara_icon_.setCharacter(in_card_entity);

            IconManager icon_manager = GameSystem.instance.icon_manager;
            chara_icon_.owner = gameObject;

            icon_manager.addUpdateCallback(chara_icon_.loadCallback);
            icon_manager.download();

            name_.text = in_card_entity.chara_.name;
            // Every stat is replaced by the same fixed placeholder, and only the name comes from
            // the entity.
            hp_.text = "????";
            atk_.text = "????";
            def_.text = "????";
            rec_.text = "????";
            guts_.text = "????";
        }
    }
}

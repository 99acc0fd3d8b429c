/*
 * Builds the result character list for a draw. createList reads the saved sort type and the result
 * cards, turns off icon colliders, and hooks a callback that attaches a new icon to each new card.
 * It then sorts and spawns the list. Tapping an icon writes the current sort type back into the
 * result data before opening the character information scene, so the chosen sort is kept for the
 * next createList.
 */
namespace ellania.Gasha
{
    public class GashaDirecResultListHolder : CharacterListHolder<NormalGashaDirection> {
        [UnityEngine.SerializeField]
        private UnityEngine.GameObject      new_icon_prefab_;

        public GashaDirecResultListHolder() {
        }

        public void createList() {
            GashaResultData result_data = GameSystem.scene_manager.getParameter() as GashaResultData;
                // Set before setSort so the list opens with the sort stored in the result data.
                sort_type = result_data.sort_type_;
            CardData[] cards = GashaUtility.createResultCardDataArray();
            character_list.createCharacterList(cards);
            foreach (ListCharacterData list_data in character_list.character_list) {
                list_data.is_enable_collider = false;
                // setCallback is hooked only for cards with a non-zero is_new, so only their icons
                // receive the new icon prefab.
                if (list_data.card_entity.base_.is_new != 0) {
                    list_data.setCallback += setNewIconCallback;
                }
            }
            setSort();
            character_list.startSpawn();
        }

        protected override void _pushIconEvent(ListCharacterIcon in_icon) {
            se_holder_.playSe("select");

            GashaResultData result_data = GameSystem.scene_manager.getParameter() as GashaResultData;
            result_data.sort_type_ = sort_type_;

            ellania.CharacterInfo.CharacterInfoData data = GashaUtility.getCharacterInfoData(in_icon.card_entity.base_);
            GameSystem.scene_manager.setScene("CharacterInfomation", data);
        }

        private void setNewIconCallback(ListCharacterIcon in_icon) {
            createAttachIcon(in_icon, new_icon_prefab_);
        }

        private void createAttachIcon(ListCharacterIcon in_icon, UnityEngine.GameObject prefab) {
            in_icon.createAtachObject(prefab);
        }

        private void Start() {
            // The select sound played in _pushIconEvent comes from the NormalGashaDirection
            // singleton assigned here.
            se_holder_ = Singleton<NormalGashaDirection>.instance;
        }
    }
}

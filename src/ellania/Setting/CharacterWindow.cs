/*
 * Drives one party slot button. setWindow shows a guest, empty or filled slot depending on the id
 * it is given. A press held for half a second on a filled slot opens the CharacterInfomation
 * scene. _down enables the component so that Update times the press, _up disables it, and _push
 * reports a short tap to the window group. Awake caches the sprite and collider that setWindow and
 * setColliderEnable use, so neither may run before Awake.
 */
using UnityEngine;

namespace ellania.Setting
{
	public class CharacterWindow : MonoBehaviour
	{
		[SerializeField]
		private GameObject window_child_object_;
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
		private GameObject leader_;

        [SerializeField]
        private CharacterInfomation chara_info_;
        [SerializeField]
        private ListCharacterIcon chara_icon_;


        private CardEntity card_entity_;
        public CardEntity card_entity { get { return card_entity_; } }

        private tk2dSprite window_;
		private BoxCollider2D collider_;
		/// <summary>
		/// Holds seconds since the last _down, summed from Time.deltaTime, despite its name.
		/// </summary>
		private float down_frame_;

        /// <summary>
        /// When this is false, Update still counts time but never opens the info scene.
        /// </summary>
        private bool long_tap_flag_ = true;
        public void setLongTapFlag(bool in_long_tap_flag)
        {
            long_tap_flag_ = in_long_tap_flag;
        }

        /// <summary>
        /// An id of 0 shows the guest sprite, turns input off and leaves card_entity_ as it was. A
        /// negative id shows an empty slot that still takes input and holds a blank CardEntity. A
        /// positive id loads that card and shows its stats.
        /// </summary>
        public void setWindow(long in_instance_id)
		{
			if (in_instance_id == 0)
			{
				window_.spriteId = window_.GetSpriteIdByName("party_button_status_guest");
				collider_.enabled = false;
				window_child_object_.SetActive(false);

                chara_info_.gameObject.SetActive(false);
                chara_icon_.gameObject.SetActive(false);

            }
			else if (in_instance_id < 0)
			{
                window_.spriteId = window_.GetSpriteIdByName("party_button_status_empty");
				collider_.enabled = true;
				window_child_object_.SetActive(false);

                card_entity_ = new CardEntity();
                chara_info_.gameObject.SetActive(false);
                chara_icon_.gameObject.SetActive(false);
			}
			else
			{
                collider_.enabled = true;

                CardData temp_data = GameSystem.instance.game_data.getCard(in_instance_id);
                card_entity_ = new CardEntity(temp_data);
				window_.spriteId = window_.GetSpriteIdByName("party_button_status");

                _setCharacter(card_entity_);

				window_child_object_.SetActive(true);
			}


		}

        public void setColliderEnable(bool enable)
		{
			collider_.enabled = enable;
		}
		public void setLeader(bool in_leader)
		{
			leader_.SetActive(in_leader);
		}

        private void Awake()
		{

			window_ = gameObject.GetComponent<tk2dSprite>();
			collider_ = gameObject.GetComponent<BoxCollider2D>();


		}
		private void Update()
		{
			down_frame_ += Time.deltaTime;

            if (!long_tap_flag_)
            {
                return;
            }

			// Once held for half a second, the press counts as long. Resetting the timer to 0 here
			// makes a following _push send no tap.
			if (0.5f <= down_frame_)
			{
				enabled = false;
				down_frame_ = 0;
                // Only a card with base_id above 0 opens the info scene. The list's scroll value
                // is saved in the SettingData pushed as the return scene, which becomes prev_param
                // before End is sent to the main state machine.
                if (card_entity_.base_.base_id > 0)
                {
                    Singleton<SettingMain>.instance.playSe("select");
                    
                    SettingData temp_param = GameSystem.scene_manager.getParameter() as SettingData;
                    if(temp_param == null)
                    {
                        temp_param = new SettingData();
                    }
                    temp_param.scroll_value_ = Singleton <SettingMain>.instance.setting_list_holder.character_list.scroll_area.Value;
                    temp_param.pushNextScene();

                    ellania.CharacterInfo.CharacterInfoData info_param = new ellania.CharacterInfo.CharacterInfoData();
                    info_param.prev_param = temp_param;
                    info_param.temp_card_data = card_entity_.base_;
                    Singleton <SettingMain>.instance.next_scene_name = "CharacterInfomation";
                    Singleton <SettingMain>.instance.next_parameter = info_param;
                    Singleton <SettingMain>.instance.main_fsm.SendEvent("End");
                }
			}
		}

		private void OnDestroy()
		{
		}


        /// <summary>
        /// Sets the icon owner and registers its loadCallback with the shared icon manager, then
        /// writes the name and stats as text.
        /// </summary>
        private void _setCharacter(CardEntity in_card_entity)
		{

            chara_info_.setInfomation(in_card_entity);
            chara_info_.gameObject.SetActive(true);

            chara_icon_.setCharacter(in_card_entity);
            IconManager temp_manager = GameSystem.instance.icon_manager;
            chara_icon_.owner = gameObject;
            temp_manager.addUpdateCallback(chara_icon_.loadCallback);

            CardData temp_card = in_card_entity.base_;
            name_.text = (in_card_entity.chara_.name);
			hp_.text = (temp_card.hp.ToString());
			atk_.text = (temp_card.atk.ToString());
			def_.text = (temp_card.def.ToString());
			rec_.text = (temp_card.rec.ToString());
			guts_.text = (temp_card.guts.ToString());


        }

		private void _down()
		{
			enabled = true;
			down_frame_ = 0f;
		}
		private void _up()
		{
			enabled = false;
		}
		private void _push()
		{
			// A tap counts only if time has passed since _down; a down_frame_ of 0 means a long
			// press already fired or no press began.
			if (down_frame_ > 0f)
			{
				Singleton<SettingMain>.instance.characters_window_group.gameObject.SendMessage("_pushCharacterWindow", this);
				enabled = false;
			}
		}
	}

}

/*
 * Scene controller for awakening. It holds the scene's panels, FSM and EvolveSearch and exposes
 * them through properties that the other awakening classes read via Singleton<AwakeningMain>.
 * Awake wires launcher, header and long-press icon events to handlers that play a sound and store
 * a scene name or build restoration data. Those handlers then either send an FSM event or switch
 * scenes, and OnDestroy removes the same handlers. Launcher targets are loaded later through
 * setScene, using the name stored when the button was pressed. Starting an awakening first checks
 * that the base card is in no party, then picks the evolve id matching the current material
 * window.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania
{
	namespace Awakening
	{
		public class AwakeningMain : SceneMain<AwakeningMain>
		{
			[SerializeField]
			private AwakeningListHolder awakening_list_holder_;
			[SerializeField]
			private AwakeningTop awakening_top_;
			[SerializeField]
			private TrainingAwakeningCommon.ProductionController production_ctl_;
			[SerializeField]
			private tk2dUIItem back_button_uiitem_;
			[SerializeField]
			private PointMoveAnimation back_button_animation_;
			[SerializeField]
			private PlayMakerFSM main_fsm_;
			[SerializeField]
			private AwakeningButtonController awakening_button_ctl_;
			[SerializeField]
			private PointMoveAnimation title_move_;
			[SerializeField]
			private AndroidBackKey android_back_key_;
			[SerializeField]
			private FadeQuad awakening_fade_;
			[SerializeField]
			private CardList.CardListCounter card_list_counter_;
			[SerializeField]
			private AwakeningPopupWindow awakening_popup_window_;
			[SerializeField]
			private GameObject guard_collider_;

			/// <summary>
			/// Written by _pushHeaderAndLauncherEvent and read by setScene.
			/// </summary>
			private string next_scene_name_ = string.Empty;
			/// <summary>
			/// Parallel to the material windows: _awakening and AwakeningMaterialWindowGroup read
			/// entry i for pattern window i.
			/// </summary>
			private List<int> evolution_id_list_ = new List<int>();
			private EvolveSearch evolve_search_ = null;
			private AwakeningRestorationData restoration_data_;
			private List<int> after_id_list_ = new List<int>();
			private AwakeningSceneType awakening_scene_type_;
			public PlayMakerFSM main_fsm{

				get { return main_fsm_; }
			}

			public tk2dUIItem back_button_uiitem{
				get { return back_button_uiitem_; }
			}

			public AwakeningListHolder awakening_list_holder{
				get { return awakening_list_holder_; }
			}

			public AwakeningTop awakening_top{
				get { return awakening_top_; }
			}
			
			public string next_scene_name
			{
				get {return next_scene_name_;}
			}
			
			public EvolveSearch evolve_serch
			{
				get {return evolve_search_;}
			}

			public GameObject guard_collider
			{
				get {return guard_collider_;}
			}

			public void setScene()
			{
				GameSystem.scene_manager.setScene(next_scene_name_, null);
			}
			
			public void setRestorationData(AwakeningRestorationData in_restoration_data)
			{
				restoration_data_ = in_restoration_data;
			}

			public AwakeningRestorationData getRestorationData()
			{
				return restoration_data_;
			}			

			public TrainingAwakeningCommon.ProductionController production_ctl
			{
				get { return production_ctl_; }
			}

			public List<int> evolution_id_list
			{
				get {return evolution_id_list_;}
				set {evolution_id_list_ = value;}
			}

			public PointMoveAnimation back_button_animation
			{
				get { return back_button_animation_; }
			}

			public List<int> after_id_list
			{
				get {return after_id_list_;}
			}

			public AwakeningButtonController awakening_button_ctl
			{
				get { return awakening_button_ctl_;}
			}

			public PointMoveAnimation title_move
			{
				get {return title_move_;}
			}

			public AwakeningSceneType awakening_scene_type
			{
				get { return awakening_scene_type_;}
				set { awakening_scene_type_ = value;}
			}

			public AndroidBackKey android_back_key
			{
				get {return android_back_key_;}
			}

			public FadeQuad awakening_fade
			{
				get {return awakening_fade_;}
			}

			public CardList.CardListCounter card_list_counter
			{
				get { return card_list_counter_;}
			}

			public AwakeningPopupWindow awakening_popup_window
			{
				get { return awakening_popup_window_;}
			}

			/// <summary>
			/// Records which view the character info scene should return to.
			/// </summary>
			public enum AwakeningSceneType
			{
				kAwakening,
				kCharacterList
			}
			
			/// <summary>
			/// The EvolveSearch is created here, so evolve_serch stays null for anyone reading it
			/// before this Awake. The fade quad starts opaque black for the fade-in.
			/// </summary>
			private void Awake()
			{
				var portal_manager = GameSystem.portal_manager;
				evolve_search_ = new EvolveSearch();
				
				portal_manager.Init();
				portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
				portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;
				awakening_list_holder_.character_list.push_long_icon_event_ += _pushLongIcon;

				guard_collider_.SetActive(false);
				playBgm(0);
				// フェードイン
				awakening_fade_.SetColor(new Color32(0,0,0,255));
			}

			private void _pushLauncherButton(string in_scene_name)
			{
				_pushHeaderAndLauncherEvent (in_scene_name);
			}
			
			private void _pushHeaderButton()
			{
				_pushHeaderAndLauncherEvent (GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name);
			}
			
			/// <summary>
			/// Ignored while GameSystem's fade runs. Otherwise it raises the guard collider and
			/// records the target scene before the FSM receives Launcher, so setScene later has a
			/// name to load.
			/// </summary>
			private void _pushHeaderAndLauncherEvent(string in_scene_name){	
				if(!GameSystem.instance.fade.is_fadeing){
					guard_collider_.SetActive (true);
					playSe("select");
					next_scene_name_ = in_scene_name;
					main_fsm_.SendEvent("Launcher");			
				}
			}

			/// <summary>
			/// A long press opens CharacterInfomation in view mode for the pressed card. The
			/// restoration data points back at the list view and holds the current scroll position.
			/// It also holds the base card id when a base is set, and the field default of 0
			/// otherwise.
			/// </summary>
			private void _pushLongIcon(ListCharacterIcon icon)
			{
				if (!GameSystem.instance.fade.is_fadeing)
				{
					var manager = GameSystem.scene_manager;
					playSe ("select");
					main_fsm_.SendEvent ("Infomation");
					var restoration_data = new AwakeningRestorationData ();
					if (awakening_top_.isSetAwakeningBase ()) {
						restoration_data.card_id_ = awakening_top_.awakening_data.base_card_data.card_id;
					}
					restoration_data.type_ = awakening_scene_type_;
					restoration_data.scroll_value_ = awakening_list_holder_.character_list.scroll_area.Value;
					restoration_data.restoration_scene_ = AwakeningSceneType.kCharacterList;
					
					CharacterInfo.CharacterInfoData data = new CharacterInfo.CharacterInfoData ();
					data.mode = CharacterInfo.CharacterInfoData.Mode.View;
					data.temp_card_data = icon.card_entity.base_;
					data.prev_param = restoration_data;
				
					manager.setScene ("CharacterInfomation", data);
				}
			}

			/// <summary>
			/// Opens the awakened form in AwakeningView mode. The restoration data records the base
			/// card, the scroll position and the current pattern window, and returns to the
			/// awakening view. Friendship and skill levels are copied from the base card onto the
			/// shown card data.
			/// </summary>
			private void _pushAwakeIcon()
			{
				var manager = GameSystem.scene_manager;
				playSe ("select");
				main_fsm_.SendEvent ("Infomation");
				var restoration_data = new AwakeningRestorationData ();
				restoration_data.card_id_ = awakening_top_.base_window.base_icon_base.card_entity.base_.card_id;
				restoration_data.type_ = awakening_scene_type_;
				restoration_data.scroll_value_ = awakening_list_holder_.character_list.scroll_area.Value;
				restoration_data.restoration_scene_ = AwakeningSceneType.kAwakening;
				restoration_data.pattern_index_ = awakening_top_.material_window_group.current_window_number;

				var card_entity = awakening_top_.base_window.base_icon_awake.card_entity;
				
				CharacterInfo.CharacterInfoData data = new CharacterInfo.CharacterInfoData ();
				data.mode = CharacterInfo.CharacterInfoData.Mode.AwakeningView;
				data.temp_card_data = card_entity.base_;
				data.temp_card_data.friendship_level = awakening_top_.base_window.base_icon_base.card_entity.base_.friendship_level;
				data.temp_card_data.skill_lv = awakening_top_.base_window.base_icon_base.card_entity.base_.skill_lv;
				data.prev_param = restoration_data;

				manager.setScene ("CharacterInfomation", data);
			}

			/// <summary>
			/// Handlers are removed only while the portal manager still exists. The launcher panel
			/// is re-enabled, since the party popup in _awakening can leave it disabled.
			/// </summary>
			private void OnDestroy()
			{
				Portal.PortalManager portal_manager = GameSystem.portal_manager;
				if(portal_manager != null)
				{
					GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
					GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
					awakening_list_holder_.character_list.push_long_icon_event_ -= _pushLongIcon;
					GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
				}

			}

			private void _awakeningTopActive(bool in_active)
			{
				awakening_top_.gameObject.SetActive(in_active);
			}

			/// <summary>
			/// If the base card is in a party, shows a popup and disables the launcher panel until
			/// _okCallback re-enables it; nothing else changes. Otherwise the evolve id is taken
			/// from evolution_id_list_ at the current material window number, so window 1 picks the
			/// second evolve id.
			/// </summary>
			private void _awakening()
			{
				if (!checkPartyIn ()) 
				{
					string message = "パーティに入っているキャラクターは覚醒できません。\n全てのパーティからはずして、もう一度おこなってください。";
					playSe("select");
					GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
					var buttons = new List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>>();
					buttons.Add(new KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(PopupWindow.ButtonType.OK, _okCallback));
					GameSystem.instance.popup_window.Open(message, buttons);
					
					return;
				}

				playSe("dicide");
				awakening_top_.awakening_data.select_evolve_id = evolution_id_list_[awakening_top_.material_window_group.current_window_number];
				main_fsm_.SendEvent("Awakening");
			}
			
			/// <summary>
			/// Returns true only when the base card's instance id is in no party. Any party
			/// containing it turns the result false, and with no parties the result stays true.
			/// </summary>
			private bool checkPartyIn()
			{
				bool ret = false;
				long base_id = awakening_top_.base_window.base_icon_base.card_entity.base_.card_id;

				ret = true;
				foreach(PartyData party in GameSystem.instance.game_data.party_)
				{
					// ベースチェック
					bool check_ret = false;
					if(!isPartyIn(base_id, party))
					{
						check_ret = true;
					}
					
					if(!check_ret)
					{
						// 最も厳しい条件をretに持たせる
						ret = false;
					}
				}
				
				return ret;
				
			}
			
			/// <summary>
			/// Same membership test as AwakeningListHolder._isPartyIn, but for a single party.
			/// </summary>
			private bool isPartyIn(long in_instance_id, PartyData party)
			{
				foreach(long member_id in party.member)
				{
					if(member_id == in_instance_id)
					{
						return true;
					}
				}
				return false;
			}

			/// <summary>
			/// Closing the party popup restores the launcher panel that _awakening disabled.
			/// </summary>
			private void _okCallback(tk2dButton in_source)
			{
				playSe("select");
				GameSystem.portal_manager._launcher_ctrl.EnablePanel(true);
			}
		}
	}
}

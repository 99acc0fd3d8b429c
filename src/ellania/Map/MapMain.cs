/*
 * Runs the map scene: it links the inspector-assigned map widgets, turns button presses into
 * events for a PlayMaker FSM on the same GameObject, and leaves the scene through the portal's
 * launcher and header buttons or through the Party and Friend screens. Clicks reach the main FSM
 * directly or reach one of its sub-FSMs, QuestSelect, FriendSelect or PartySelect. scene_state_
 * records which panel is open and decides both which back handler the back button calls and how
 * _pushExit leaves. Before leaving from Party or Friend, the current field, quest, friend and
 * party state is copied into a MapRecoveryData and handed to the scene manager.
 */
namespace ellania.Map
{
	using UnityEngine;
	using System.Collections.Generic;
	using ellania.RaidBoss;
	using ellania.RecoverPopup;
	using ellania.Setting;
	using ellania.Tutorial;

	/// <summary>
	/// playSe, stopBgm and bgm_list_ are used here but not declared in this class, so they come
	/// from the SceneMain&lt;MapMain&gt; base.
	/// </summary>
	public class MapMain : SceneMain<MapMain>
	{
		public enum SceneTransitionType
		{
			Normal = 0,
			Return
		}
		private SceneTransitionType scene_transition_type_;
		public SceneTransitionType scene_transition_type { get { return scene_transition_type_; } set { scene_transition_type_ = value; } }

		/// <summary>
		/// Map and APCheck have no back handler in backButtonOnClickEventEntry, and they make
		/// _pushExit return without changing scene.
		/// </summary>
		public enum SceneState
		{
			Map = 0,
			Quest,
			APCheck,
			Friend,
			Party
		}
		[SerializeField]
		private SceneState scene_state_;
		public SceneState scene_state { get { return scene_state_; } set { scene_state_ = value; } }
		[SerializeField]
		private PointMoveAnimation list_top_;
		public PointMoveAnimation list_top { get { return list_top_; } }

		[SerializeField]
		private Field field_;
		[SerializeField]
		private QuestList quest_list_;
		[SerializeField]
		private QuestItem quest_spawn_item_;
		[SerializeField]
		private FriendList friend_list_;
		[SerializeField]
		private FriendItem friend_spawn_item_;
		[SerializeField]
		private MapParty map_party_;
		[SerializeField]
		private PartyButtonGroup party_button_group_;
		[SerializeField]
		private MissionList mission_list_;
		[SerializeField]
		private MissionItem mission_spawn_item_;
		[SerializeField]
		private MapPopupWindowCustom map_popup_window_custom_;
		[SerializeField]
		private MapPopupWindowParameterSettingConnecter map_popup_window_parameter_setting_connecter_;
		[SerializeField]
		private RecoverPopupMain recover_popup_main_;
		[SerializeField]
		private ScrollAreaCamera scroll_area_camera_;
		public ScrollAreaCamera scroll_area_camera { get { return scroll_area_camera_; } }

		[SerializeField]
		private FadeQuad scene_fade_;
		[SerializeField]
		private MapPointMoveAnimationManager map_point_move_animation_manager_;
		[SerializeField]
		private RaidIconController raid_icon_controler_;
		[SerializeField]
		private tk2dSpriteAlphaAnimation background_alpha_animation_;

		[SerializeField]
		private AndroidBackKey android_back_key_;

		[SerializeField]
		private tk2dUIItem sortie_uiitem_;

		/// <summary>
		/// Taken from this GameObject in Awake, and every sendEvent* method and _push* handler goes
		/// through it, so none of them may run before Awake.
		/// </summary>
		private PlayMakerFSM main_fsm_;

		private DramaData drama_data_;
		private EpisodeTitleData episode_title_data_;
		private MapRecoveryData map_recovery_data_;
		private MapCharacterQuestData map_chara_quest_data_;
		private RaidEventInfo raid_event_info_;
		/// <summary>
		/// Only grows, through setAreaQuestList; _pushExit passes this same list object into
		/// MapRecoveryData rather than a copy.
		/// </summary>
		private List<QuestData> area_quest_data_list_ = new List<QuestData>();
		private List<MapPlacePopup> popup_list_ = new List<MapPlacePopup>();

		/// <summary>
		/// The getter returns this list object itself, so callers can change its contents.
		/// </summary>
		private List<string> open_function_icon_name_list_ = new List<string>()
		{
			"battlepiece",
			"home_BTN_battle",
			"home_BTN_boss"
		};

		/// <summary>
		/// Set by _pushMoveSetting and _pushMoveBattlePiece and read only in the Party branch of
		/// _pushExit.
		/// </summary>
		private string next_scene_name_ = string.Empty;

		private ResultEventData[] result_event_data_list_;
		public PlayMakerFSM main_fsm { get { return main_fsm_; } }
		public FadeQuad scene_fade { get { return scene_fade_; } }
		public Field field { get { return field_; } }
		public QuestList quest_list { get { return quest_list_; } }
		public MissionList mission_list { get { return mission_list_; } }
		public FriendList friend_list { get { return friend_list_; } }
		public MapParty map_party
		{
			set
			{
				map_party_ = value;
			}
			get
			{
				return map_party_;
			}
		}
		public PartyButtonGroup party_button_group { get { return party_button_group_; } }
		public MapPopupWindowCustom map_popup_window_custom { get { return map_popup_window_custom_; } }
		public MapPopupWindowParameterSettingConnecter map_popup_window_parameter_setting_connecter { get { return map_popup_window_parameter_setting_connecter_; } }
		public RecoverPopupMain recover_popup_main { get { return recover_popup_main_; } }
		public MapPointMoveAnimationManager map_point_move_animation_manager { get { return map_point_move_animation_manager_; } }
		public tk2dSpriteAlphaAnimation background_alpha_animation { get { return background_alpha_animation_; } }

		public DramaData drama_data { get { return drama_data_; } set { drama_data_ = value; } }
		public EpisodeTitleData episode_title_data { set { episode_title_data_ = value; } get { return episode_title_data_; } }
		public RaidEventInfo raid_event_info { set { raid_event_info_ = value; } get { return raid_event_info_; } }
		public MapRecoveryData map_recovery_data { set { map_recovery_data_ = value; } get { return map_recovery_data_; } }
		public MapCharacterQuestData map_chara_quest_data { set { map_chara_quest_data_ = value; } get { return map_chara_quest_data_; } }

		public List<string> open_function_icon_name_list { get { return open_function_icon_name_list_; } }

		private bool is_recovery_;
		public bool is_recovery { get { return is_recovery_; } set { is_recovery_ = value; } }

		private bool is_after_battle_;
		public bool is_after_battle { get { return is_after_battle_; } set { is_after_battle_ = value; } }

		private bool is_notice_fade_active_;
		public bool is_notice_fade_active { get { return is_notice_fade_active_; } set { is_notice_fade_active_ = value; } }

		public ResultEventData[] result_event_data_list { get { return result_event_data_list_; } set { result_event_data_list_ = value; } }

		public RaidIconController raid_icon_controler { get { return raid_icon_controler_; } }

		public AndroidBackKey android_back_key { get { return android_back_key_; } }

		/// <summary>
		/// The subscription must be undone by unregistLauncherEvent, which OnDestroy calls; a new
		/// delegate for the same method on the same instance compares equal, so -= removes the
		/// earlier one.
		/// </summary>
		public void registLauncherEvent()
		{
			GameSystem.portal_manager._launcher_ctrl._push_event += new ellania.Portal.PushEventHandler(_pushLauncherButton);
		}

		public void unregistLauncherEvent()
		{
			GameSystem.portal_manager._launcher_ctrl._push_event -= new ellania.Portal.PushEventHandler(_pushLauncherButton);
		}

		public void registHeaderEvent()
		{
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += new ellania.Portal.PushStrongestFinalsEventHandler(_pushHeaderButton);
		}

		public void unregistHeaderEvent()
		{
			GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= new ellania.Portal.PushStrongestFinalsEventHandler(_pushHeaderButton);
		}

		/// <summary>
		/// tk2dUIItem sends a message with this method name on click, so the string must match a
		/// handler name exactly; here it is _pushBack.
		/// </summary>
		public void backButtonOnClickEventEntry()
		{
			tk2dUIItem ui_item = map_point_move_animation_manager_.back_button_move_animation.gameObject.GetComponent<tk2dUIItem>();
			ui_item.SendMessageOnClickMethodName = "_pushBack";
		}

		/// <summary>
		/// For Map and APCheck the switch matches nothing and the name stays empty, which has the
		/// same effect as backButtonOnClickEventReject.
		/// </summary>
		public void backButtonOnClickEventEntry(SceneState scene_state)
		{
			tk2dUIItem ui_item = map_point_move_animation_manager_.back_button_move_animation.gameObject.GetComponent<tk2dUIItem>();
			string send_method = string.Empty;

			switch (scene_state)
			{
			case SceneState.Quest:
			{
				send_method = "_pushBackofQuestSelect";
				break;
			}
			case SceneState.Friend:
			{
				send_method = "_pushBackofFriendSelect";
				break;
			}
			case SceneState.Party:
			{
				send_method = "_pushBackofPartySelect";
				break;
			}
			}

			ui_item.SendMessageOnClickMethodName = send_method;
		}

		public void backButtonOnClickEventReject()
		{
			tk2dUIItem ui_item = map_point_move_animation_manager_.back_button_move_animation.gameObject.GetComponent<tk2dUIItem>();
			ui_item.SendMessageOnClickMethodName = string.Empty;
		}

		/// <summary>
		/// Logs the event name, then sends it to the top-level FSM; for sub-FSM events use the
		/// sendEventQuest, sendEventFriend and sendEventParty variants.
		/// </summary>
		public void sendEvent(string in_event_name)
		{
			Debug.Log("----- " + in_event_name + " -----");
			main_fsm_.SendEvent(in_event_name);
		}

		/// <summary>
		/// Delivers to the sub-FSM named QuestSelect rather than the main FSM, so that sub-FSM must
		/// exist under the main FSM.
		/// </summary>
		public void sendEventQuest(string in_event_name)
		{
			main_fsm_.Fsm.GetSubFsm("QuestSelect").Event(in_event_name);
		}

		public void sendEventFriend(string in_event_name)
		{
			main_fsm_.Fsm.GetSubFsm("FriendSelect").Event(in_event_name);
		}

		public void sendEventParty(string in_event_name)
		{
			main_fsm_.Fsm.GetSubFsm("PartySelect").Event(in_event_name);
		}

		/// <summary>
		/// Appends without clearing, so repeated calls keep earlier entries, duplicates included.
		/// </summary>
		public void setAreaQuestList(QuestData[] in_area_quest_data_list)
		{
			area_quest_data_list_.AddRange(in_area_quest_data_list);
		}

		public void setPopup(MapPlacePopup[] in_popup_list)
		{
			popup_list_.AddRange(in_popup_list);
		}

		public string getBgmName(int in_area_id)
		{
			return _getBgmName(in_area_id);
		}

		/// <summary>
		/// Each list builds its rows from a spawn item prefab, so the lists must be initialized
		/// before anything fills them.
		/// </summary>
		private void Awake()
		{
			main_fsm_ = gameObject.GetComponent<PlayMakerFSM>();
			quest_list_.initialize<QuestItem>(quest_spawn_item_);
			friend_list_.initialize<FriendItem>(friend_spawn_item_);
			mission_list_.initialize<MissionItem>(mission_spawn_item_);

			sortie_uiitem_.OnClick += _pushSortie;
		}

		/// <summary>
		/// Leaves the portal events first so no scene change can be triggered into a destroyed map,
		/// then clears the party field and disposes every asset bundle the party loaded.
		/// </summary>
		private void OnDestroy()
		{
			unregistLauncherEvent();
			unregistHeaderEvent();

			map_party_.clearField();
			foreach (var pair in map_party_.asset_bundles)
			{
				pair.Value.Dispose();
			}
		}

		private void _pushLauncherButton(string in_scene_name)
		{
			_pushHeaderAndLauncherEvent(in_scene_name);
		}

		/// <summary>
		/// Uses the scene name held by the header's strongest finals data as the target.
		/// </summary>
		private void _pushHeaderButton()
		{
			_pushHeaderAndLauncherEvent(GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name);
		}

		/// <summary>
		/// Ignored while a fade is running or before the tutorial's Launcher_Gasha step, so the
		/// launcher cannot leave the map mid-transition or mid-tutorial.
		/// </summary>
		private void _pushHeaderAndLauncherEvent(string in_scene_name)
		{
			if (GameSystem.instance.fade.is_fadeing == false && TutorialController.sequential_id >= TutorialSequence.Launcher_Gasha)
			{
				// Input is shut off before the scene change so no further map click can start
				// another transition; not_connected is set on the recovery popup before it is
				// closed.
				playSe("select");

				stopBgm();
				recover_popup_main_.not_connected = true;
				recover_popup_main_.recover_popup_window_custom.Close();
				field_.setCharacterEnables(false);

				_disabelCollider();
				map_party_.setButtonEvent(false, true);

				// The player place id is reset to 0 before every scene change here, as in
				// _pushExit.
				GameSystem.instance.game_data.player_place_id_ = 0;
				GameSystem.scene_manager.setScene(in_scene_name, null);
			}
		}

		/// <summary>
		/// Turns off field buttons, the quest and friend list colliders and the party buttons
		/// together.
		/// </summary>
		private void _disabelCollider()
		{
			field_.setButtonEnables(false);
			quest_list_.setColliderEnable(false);
			friend_list_.setColliderEnable(false);
			map_party_.setButtonEvent(false, true);
		}

		private void _pushRaidBossBanner()
		{
			playSe("select");
			main_fsm_.SendEvent("RaidBoss");
		}

		private void _pushBack()
		{
			playSe("cancel");
			main_fsm_.SendEvent("Back");
		}

		private void _pushBackofQuestSelect()
		{
			playSe("cancel");
			sendEventQuest("Back");
		}

		private void _pushBackofFriendSelect()
		{
			playSe("cancel");
			main_fsm_.Fsm.GetSubFsm("FriendSelect").Event("Back");

		}

		private void _pushBackofPartySelect()
		{
			playSe("cancel");
			main_fsm_.Fsm.GetSubFsm("PartySelect").Event("Back");
		}

		/// <summary>
		/// The choice is stored on the friend list before Select is sent, so the FriendSelect
		/// sub-FSM can read it.
		/// </summary>
		private void _pushFriendItem(FriendItem friend_item)
		{
			playSe("select");
			friend_list.current_friend_data = friend_item.getFriendData();
			sendEventFriend("Select");
		}

		/// <summary>
		/// The target name is used only in Party state; in Friend state _pushExit goes to
		/// CharacterInfomation, and in other states it leaves nothing.
		/// </summary>
		private void _pushMoveSetting()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			map_party_.setButtonEvent(false, true);

			next_scene_name_ = "Setting";
			_pushExit(null);
		}

		private void _pushMoveBattlePiece()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			map_party_.setButtonEvent(false, true);

			next_scene_name_ = "BattlePiece";

			_pushExit(null);
		}

		/// <summary>
		/// friend_item is null when called from the Setting or BattlePiece moves, so card stays
		/// null.
		/// </summary>
		private void _pushExit(FriendItem friend_item)
		{
			playSe("select");
			stopBgm();

			CardData card = null;
			if (friend_item != null)
			{
				card = friend_item.getFriendData().card;
			}

			// These lists are assigned by reference, so the snapshot shares list objects with this
			// scene.
			MapRecoveryData in_param = new MapRecoveryData();
			in_param.map_data = field.map_data;
			in_param.area_quest_data_list = area_quest_data_list_;
			in_param.popup_list = popup_list_;
			in_param.current_quest_data_list = quest_list_.current_quest_data_list;
			in_param.current_quest_data = quest_list_.current_quest_data;
			in_param.current_place_point = field.current_place_point;
			in_param.friend_data_list = friend_list_.current_friend_data_list;
			in_param.friend_data = friend_list.current_friend_data;
			in_param.party_data_list = null;
			in_param.scene_state = scene_state_;
			in_param.area_id = field.area_id;
			in_param.raid_boss_event_info = raid_event_info_;

			List<PartyData> party_data_list = new List<PartyData>();

			object param_data = null;
			// Party copies the party list into a new list and registers this snapshot as the data
			// for a return to Map before leaving for next_scene_name_.
			if (scene_state_ == SceneState.Party)
			{
				foreach (PartyData data in map_party_.party_data_list)
				{
					party_data_list.Add(data);
				}

				in_param.party_data_list = party_data_list;

				GameSystem.scene_manager.setNextScene("Map", in_param);
				param_data = in_param;
			}
			else if (scene_state_ == SceneState.Friend)
			{
				// In Friend state the party list is left empty, and the friend list scroll value
				// is saved so the view can be restored on return.
				in_param.party_data_list = party_data_list;
				in_param.scroll_list_value = friend_list_.scroll_area.Value;

				ellania.CharacterInfo.CharacterInfoData character_info_param = new ellania.CharacterInfo.CharacterInfoData();
				character_info_param.mode = ellania.CharacterInfo.CharacterInfoData.Mode.FriendView;
				character_info_param.prev_scene = "Map";
				character_info_param.prev_param = in_param;
				character_info_param.temp_card_data = card;

				param_data = character_info_param;
			}

			// The FSM event is sent before the scene change; states other than Party and Friend
			// return here after the sound and the BGM stop, without changing scene.
			string scene_name = string.Empty;
			if (scene_state_ == SceneState.Party)
			{
				sendEventParty("PartySetting");
				scene_name = next_scene_name_;
			}
			else if (scene_state_ == SceneState.Friend)
			{
				sendEventFriend("CharaInfo");
				scene_name = "CharacterInfomation";
			}
			else
			{
				return;
			}

			GameSystem.instance.game_data.player_place_id_ = 0;
			GameSystem.scene_manager.setScene(scene_name, param_data);
		}

		private string _getBgmName(int in_area_id)
		{
			// Area ids at or past the end of bgm_list_ fall back to entry 0; with 5 entries, area
			// 7 plays entry 0.
			int bgm_id = in_area_id;

			if (bgm_id >= bgm_list_.Count)
			{
				bgm_id = 0;
			}

			return bgm_list_[bgm_id].name;
		}

		/// <summary>
		/// Turns off the launcher panel and the party buttons before PartySelect receives Sortie,
		/// so no other input runs during the sortie.
		/// </summary>
		public void _pushSortie()
		{
			GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
			map_party_.setButtonEvent(false, true);

			playSe("dicide");
			sendEventParty("Sortie");
		}
	}
}

/*
 * Drives the character dictionary scene. PlayMaker states call into this singleton, and its input
 * handlers push events back into main_fsm_. Awake subscribes to the portal's launcher and header
 * buttons and to the list's icon taps. An icon tap stores the character id and sends "Touch"; a
 * launcher or header push stores the next scene name and sends "End"; the Android back key sends
 * "Back". createItem turns the master character list plus the album data into the list cards and
 * the collected/total counters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using HutongGames.PlayMaker;
using ellania.Portal;
using ellania.CharacterInfo;

namespace ellania.CharacterDictionary
{
	/// <summary>
	/// Scene parameter holding the list scroll value; createItem uses it to restore the list
	/// position.
	/// </summary>
	[Serializable]
	public class CharacterDictionaryParameter
	{
		public float scroll_value_;
	}
	
	public class CharacterDictionaryMain : SceneMain<CharacterDictionaryMain> 
	{
		[SerializeField]
		private CharacterDictionaryLisnener event_lisnener_;
		
		[SerializeField]
		private TextMesh max_textmesh_;
		
		[SerializeField]
		private TextMesh now_textmesh_;
		
		[SerializeField]
		private GameObject dictionary_counter_object_;
		
		[SerializeField]
		private GameObject slide_object_;
		
		[SerializeField]
		private CharacterList character_list_;
		
		[SerializeField]
		private PointMoveAnimation dictionary_list_move_;
		
		[SerializeField]
		private AndroidBackKey andriod_back_key_;
		
		[SerializeField]
		private BoxCollider2D hit_mask_;
		
		[SerializeField]
		private PlayMakerFSM main_fsm_;
		/// <summary>
		/// Set by _pushIcon before "Touch" is sent; the information state reads it to pick the
		/// character.
		/// </summary>
		private int character_base_id_;
		/// <summary>
		/// Set only by _pushHeaderAndLauncherEvent before "End" is sent; the end state switches to
		/// this scene.
		/// </summary>
		private string next_scene_name_ = string.Empty;
		/// <summary>
		/// Replaced wholesale by the connection state after a successful album request.
		/// </summary>
		private List<CharacterAlbumData> character_album_data_ = new List<CharacterAlbumData>();
		public CharacterDictionaryLisnener event_lisnener
		{
			get
			{
				return event_lisnener_;
			}
		}
		public PlayMakerFSM main_fsm
		{
			get
			{
				return main_fsm_;
			}
		}
		public string next_scene_name
		{
			get
			{
				return next_scene_name_;
			}
		}
		public int character_base_id
		{
			get
			{
				return character_base_id_;
			}
		}
		public List<CharacterAlbumData> character_album_data
		{
			get
			{
				return character_album_data_;
			}
			set
			{
				character_album_data_ = value;
			}
		}
		public PointMoveAnimation dictionary_list_move
		{
			get
			{
				return dictionary_list_move_;
			}
		}
		public CharacterList character_list
		{
			get
			{
				return character_list_;
			}
		}
		/// <summary>
		/// Builds one card per master character, in master order. A character with an album entry
		/// gets a card built from its max stats, and every other character gets a placeholder with
		/// base_id -1. Both counters are filled, the list is built and spawning starts. The album
		/// list passed in is modified, so callers pass a copy.
		/// </summary>
		public void createItem(List<CharacterBase> data_list, List<CharacterAlbumData> album_data_list)
		{
			max_textmesh_.text = data_list.Count.ToString();
			List<CardData> card_list = new List<CardData>();
			// Only a CharacterDictionaryParameter scene parameter restores the scroll position;
			// any other parameter leaves start_scroll_value as it is.
			CharacterDictionaryParameter characterDictionaryParameter = GameSystem.scene_manager.getParameter() as CharacterDictionaryParameter;
			if (characterDictionaryParameter != null)
			{
				character_list_.start_scroll_value = characterDictionaryParameter.scroll_value_;
			}
			int album_count = 0;
			foreach (CharacterBase current in data_list)
			{
				CharacterDictionaryData characterDictionaryData = new CharacterDictionaryData();
				characterDictionaryData.character_id_ = current.base_id;
				CardData cardData = new CardData();
				cardData.base_id = -1;
				foreach (CharacterAlbumData album_data in album_data_list)
				{
					if (album_data.base_id == characterDictionaryData.character_id_)
					{
						cardData = _covertCharacterData(current, album_data.friendship_level, album_data.ability_count);
						// Removing the matched entry while iterating is allowed only because the
						// loop breaks right after. It also shortens later searches, and a second
						// album entry with the same id is left for no other character.
						album_data_list.Remove(album_data);
						album_count++;
						break;
					}
				}
				card_list.Add(cardData);
			}
			// Example: 5 master characters and 3 with album entries give a max text of "5" and a
			// now text of "3".
			now_textmesh_.text = album_count.ToString();
			character_list_.createCharacterList(card_list.ToArray());
			// Marking happens after createCharacterList has built the entries and before
			// startSpawn.
			foreach (ListCharacterData list_data in character_list_.character_list)
			{
				if (list_data.card_entity != null && list_data.card_entity.chara_ != null)
				{
					list_data.is_quest_count = true;
				}
			}
			character_list_.startSpawn();
		}
		public void setDictionaryCounterObjectActive(bool in_active)
		{
			if (in_active)
			{
				dictionary_counter_object_.GetComponent<TranslationAnimation>().play();
			}
			else
			{
				dictionary_counter_object_.GetComponent<TranslationAnimation>().reverse();
			}
		}
		/// <summary>
		/// Derives the academy from the base id by integer division by 1000000. For example,
		/// 3012345 gives 3, which passes when academy is 3. 12000000 gives 12 and is dropped for
		/// every filter, including All, because only quotients below 10 are kept.
		/// </summary>
		public List<CharacterBase> filteringDictionaryList(Academy academy, List<CharacterBase> in_character_list)
		{
			List<CharacterBase> filtered_list = new List<CharacterBase>();
			foreach (CharacterBase current in in_character_list)
			{
				int academy_id = current.base_id / 1000000;
				if (academy_id < 10)
				{
					if (academy != Academy.All)
					{
						if (academy_id == (int)academy)
						{
							filtered_list.Add(current);
						}
					}
					else
					{
						filtered_list.Add(current);
					}
				}
			}
			return filtered_list;
		}
		public void onSlideObject()
		{
			slide_object_.SetActive(true);
		}
		/// <summary>
		/// Paired with release from the idle state so the back handler is attached only while idle.
		/// </summary>
		public void initialization()
		{
			andriod_back_key_.enabled = true;
			// Subscribing again without a matching release would make one back press run
			// _androidBack twice.
			andriod_back_key_.back += new Action(_androidBack);
			hit_mask_.enabled = false;
		}
		public void release()
		{
			andriod_back_key_.back -= new Action(_androidBack);
			andriod_back_key_.enabled = false;
			hit_mask_.enabled = true;
		}
		/// <summary>
		/// Subscribes to portal and list events. Only the portal subscriptions are removed in
		/// OnDestroy; the list subscriptions are not.
		/// </summary>
		private void Awake()
		{
			PortalManager portal_manager = GameSystem.portal_manager;
			portal_manager.Init();
			portal_manager._launcher_ctrl._push_event += new PushEventHandler(_pushLauncherButton);
			portal_manager._header_ctrl._push_strongest_finals_event += new PushStrongestFinalsEventHandler(_pushHeaderButton);
			this.character_list_.push_icon_event_ += new CharacterList.pushIconDelgate(_pushIcon);
			this.character_list_.push_long_icon_event_ += new CharacterList.pushIconDelgate(_pushLongIcon);
			base.playBgm(0);
		}
		private void OnDestroy()
		{
			PortalManager portal_manager = GameSystem.portal_manager;
			// Each controller is checked for null before unsubscribing from it.
			if (portal_manager._launcher_ctrl != null)
			{
				portal_manager._launcher_ctrl._push_event -= new PushEventHandler(_pushLauncherButton);
			}
			if (portal_manager._header_ctrl != null)
			{
				portal_manager._header_ctrl._push_strongest_finals_event -= new PushStrongestFinalsEventHandler(_pushHeaderButton);
			}
		}
		private void _back()
		{
			base.playSe("cancel");
			this.hit_mask_.enabled = true;
			this.main_fsm_.SendEvent("Back");
		}
		private void _pushLauncherButton(string in_scene_name)
		{
			this._pushHeaderAndLauncherEvent(in_scene_name);
		}
		private void _pushHeaderButton()
		{
			this._pushHeaderAndLauncherEvent(GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name);
		}
		/// <summary>
		/// Pushes are ignored while a fade runs. The first accepted push unsubscribes both portal
		/// handlers, so a second push cannot send "End" again before the scene changes.
		/// </summary>
		private void _pushHeaderAndLauncherEvent(string in_scene_name)
		{
			if (!GameSystem.instance.fade.is_fadeing)
			{
				base.playSe("select");
				this.hit_mask_.enabled = true;
				this.next_scene_name_ = in_scene_name;
				GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
				GameSystem.portal_manager._launcher_ctrl._push_event -= new PushEventHandler(_pushLauncherButton);
				GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= new PushStrongestFinalsEventHandler(_pushHeaderButton);
				this.main_fsm_.SendEvent("End");
			}
		}
		private void _androidBack()
		{
			// The handler detaches itself so a single back press sends "Back" once. The later -=
			// in release is then a harmless no-op on a delegate that no longer holds it.
			this.andriod_back_key_.back -= new Action(this._androidBack);
			base.playSe("cancel");
			this.main_fsm_.SendEvent("Back");
		}
		private void _pushIcon(ListCharacterIcon in_icon)
		{
			base.playSe("select");
			// Turning the hit mask on blocks further touches while the FSM handles "Touch".
			this.hit_mask_.enabled = true;
			this.character_base_id_ = in_icon.card_entity.base_.base_id;
			this.main_fsm_.SendEvent("Touch");
		}
		private void _pushLongIcon(ListCharacterIcon in_icon)
		{
		}
		/// <summary>
		/// Builds a list card at the character's maximum stats, typed as a character card, with
		/// friendship and open ability count from the album.
		/// </summary>
		private CardData _covertCharacterData(CharacterBase character_base, int in_friendship_level, int in_open_ability_num)
		{
			CardData cardData = new CardData();
			cardData.base_id = character_base.base_id;
			cardData.level = character_base.max_level;
			cardData.atk = character_base.max_atk;
			cardData.def = character_base.max_def;
			cardData.card_type = CardData.CardType.Character;
			cardData.guts = character_base.max_guts;
			cardData.rec = character_base.max_rec;
			cardData.friendship_level = in_friendship_level;
			cardData.open_ability_num = in_open_ability_num;
			return cardData;
		}
	}
}

/*
 * A list icon for a character card. It shows the sprite, a background chosen by rarity, level,
 * rarity, and the cost or one stat, plus lock, selection and quest-count markers. setCharacterData
 * redraws everything, but the sprite is applied only once loadCallback has created main_. Touch is
 * a small state machine. _down enables the component so Update times the hold, and _up stops it.
 * _push sends _pushIcon to owner, while holding half a second sends _pushLongIcon.
 */
using System.Collections.Generic;

using UnityEngine;

namespace ellania
{
	public class ListCharacterIcon : BaseIcon
	{
		[SerializeField] private GameObject lock_icon_ = null;
		[SerializeField] private tk2dSprite style_ = null;

		[SerializeField] private TextMesh level_number_ = null;
		[SerializeField] private SpriteNumber rare_number_ = null;
		[SerializeField] private tk2dSprite cost_ = null;
		[SerializeField] private SpriteNumber cost_number_ = null;
		[SerializeField] private TextMesh other_number_ = null;

		[SerializeField] private BoxCollider2D icon_collider_ = null;
		[SerializeField] private GameObject send_object_ = null;

		[SerializeField] private tk2dSprite back_ground_ = null;
		[SerializeField] private GameObject character_none_icon_ = null;

		[SerializeField] private GameObject quest_count_bg_ = null;
		[SerializeField] private List<GameObject> quest_item_list_ = null;

		[SerializeField]
		GameObject select_base_object_;
		
		public GameObject owner { get; set; }

		ListCharacterData character_data_ = null;
		public CardEntity card_entity { get { return card_entity_; } }
		CardEntity card_entity_ = null;

		/// <summary>
		/// Objects made by createAtachObject or added with addAtachList; deleteAttachList destroys
		/// them, and setCharacterData calls it so each redraw starts without attachments.
		/// </summary>
		private List<GameObject> attach_list_ = new List<GameObject>();
		public BoxCollider2D icon_collider { get { return icon_collider_; } }

		/// <summary>
		/// Seconds the icon has been held, counted in Update while the component is enabled.
		/// </summary>
		private float down_frame_ = 0;

		/// <summary>
		/// When false, Update returns at once, so holding never raises a long tap.
		/// </summary>
		private bool long_tap_flag_ = true;
		public ListCharacterData character_data { get { return character_data_; } }

		/// <summary> longタップを受付するかどうか </summary>
		public void setLongTapFlag(bool in_long_tap_flag)
		{
			long_tap_flag_ = in_long_tap_flag;
		}
		/// <summary> カードデータから表示する場合 </summary>
		public virtual void setCharacterData(ListCharacterData in_character_data)
		{
			character_data_ = in_character_data;
			
			deleteAttachList();
			setCharacter(in_character_data.card_entity);
			setInfomation(in_character_data.sort_type);
			setLockIcon(in_character_data.is_lock_icon);

			// Quest markers are only touched when the data asks for them.
			if(in_character_data.is_quest_count) setQuestCountItem(in_character_data.clear_quest_count);

			icon_collider_.enabled = in_character_data.is_enable_collider;
			back_ground_.gameObject.SetActive(true);
			character_none_icon_.SetActive(false);

			setSelectBaseIcon(in_character_data.is_select_base);
		}

		public virtual void setCharacter(CardEntity in_card_entity)
		{
			card_entity_ = in_card_entity;
			// Sprites are applied only once main_ exists; before that the card is just stored and
			// callSetIconProcess applies it after loading.
			if(main_ != null &&card_entity_ != null)
			{
				setCharacterSprite(card_entity_.chara_);
				setBackgroundSprite(card_entity_.chara_);
			}
		}
		
		public virtual void setInfomation(IconInfomation in_infomation_type)
		{			
			cost_.gameObject.SetActive(false);
			cost_number_.gameObject.SetActive(false);
			other_number_.gameObject.SetActive(false);

			// A level of -1 is shown as two dashes instead of a number.
			if(card_entity_.base_.level == -1)
			{
				level_number_.text = "--";
			}
			else
			{
				level_number_.text = card_entity_.base_.level.ToString();
			}

			rare_number_.number = card_entity_.chara_.rarity;
			switch(in_infomation_type)
			{
				// These five sort types all show the cost badge with the character's cost. The
				// four stat types show that stat in other_number_, and None leaves all three
				// hidden.
				case IconInfomation.Id:
				case IconInfomation.Class:
				case IconInfomation.Level:
				case IconInfomation.Cost:
				case IconInfomation.Rarity:
					_setVisible();
					cost_.gameObject.SetActive(true);
					cost_number_.gameObject.SetActive(true);
					cost_number_.number = card_entity_.chara_.cost;
					break;
				case IconInfomation.Hp:
					other_number_.gameObject.SetActive(true);
					other_number_.text = string.Empty + card_entity_.base_.hp;
					break;
				case IconInfomation.Attack:
					other_number_.gameObject.SetActive(true);
					other_number_.text = string.Empty + card_entity_.base_.atk;
					break;
				case IconInfomation.Defense:
					other_number_.gameObject.SetActive(true);
					other_number_.text = string.Empty + card_entity_.base_.def;
					break;
				case IconInfomation.Recovery:
					other_number_.gameObject.SetActive(true);
					other_number_.text = string.Empty + card_entity_.base_.rec;
					break;
				case IconInfomation.None:
					break;
			}
		}
		public void setLockIcon(bool in_enable)
		{
			// The lock marker shows only when the card is locked (is_lock 1) and the caller asks
			// for it.
			if(card_entity_.base_.is_lock == 1) lock_icon_.SetActive(in_enable);
			else lock_icon_.SetActive(false);
		}
		public void setMask(bool is_mask)
		{
			var color = (is_mask) ? Color.gray : Color.white;
			if(main_ != null) main_.color = color;
			back_ground_.color = color;
		}
		public void loadCallback(tk2dSpriteCollectionData in_data)
		{
			if(main_ == null)
			{
				// The tk2d sprite component is added on the first load only; later loads reuse it.
				tk2dSprite.AddComponent(main_object_.gameObject, in_data, 9);
			}

			main_ = main_object_.GetComponent<tk2dSprite>();
			callSetIconProcess();
			if(character_data_ != null)
			{
				setMask(character_data_.is_mask);
				// setCallback lets whoever built the data finish its own setup once the sprite is
				// ready.
				if(character_data_.setCallback != null) character_data_.setCallback(this);
			}
		}
		public virtual void callSetIconProcess()
		{
			if(card_entity_ != null) setCharacter(card_entity_);
			else setCharacter(card_entity_);
		}

		public void setNoneCharacterIcon()
		{
			icon_collider_.enabled = false;
			back_ground_.gameObject.SetActive(false);
			character_none_icon_.SetActive(true);
		}
		public void setSelectBaseIcon(bool in_active)
		{
			select_base_object_.SetActive(in_active);
		}
		public void setQuestCountItem(int in_quest_num)
		{
			quest_count_bg_.SetActive(true);
			foreach(GameObject quest_obj in quest_item_list_)
			{
				quest_obj.SetActive(false);
			}

			// All markers are hidden first, then the first in_quest_num are shown; 2 lights
			// markers 0 and 1.
			for(int i = 0; i < in_quest_num; ++i)
			{
				quest_item_list_[i].SetActive(true);
			}
		}

		protected void setCharacterSprite(CharacterBase in_character)
		{
			if(style_ != null)
			{
				CardUtility.setCharacterStyleIconSprite(style_, (CharacterStyle)in_character.job_type);
			}
			// The sprite name is icon plus the base id padded to eight digits: base id 123 gives
			// icon00000123.
			main_.spriteId = main_.GetSpriteIdByName("icon" + in_character.base_id.ToString("D8"));
		}
		public GameObject createAtachObject(GameObject prefab)
		{
			GameObject prefab_object = (GameObject)GameObject.Instantiate(prefab);
			prefab_object.transform.parent = this.gameObject.transform;
			prefab_object.transform.localPosition = Vector3.zero;
			prefab_object.SetActive(true);
			addAtachList(prefab_object);

			return prefab_object;
		}
		
		public void addAtachList(GameObject in_object)
		{
			attach_list_.Add(in_object);
		}
		public void deleteAttachList()
		{
			foreach(var attach_object in attach_list_)
			{
				GameObject.Destroy(attach_object);
			}
			attach_list_.Clear();
		}

		protected void setBackgroundSprite(CharacterBase in_character)
		{
			int rarity = in_character.rarity;
			int serial_num = 1;
			// Rarity 3 uses background 2, rarity 4 and above background 3, and any lower rarity
			// background 1.
			if(rarity == 3) serial_num = 2;
			else if(rarity >= 4) serial_num = 3;

			if(back_ground_ != null)
			{
				back_ground_.SetSprite("character_dictoinary_base" + serial_num);
			}
		}
		

		protected void Awake()
		{
			// Starts disabled so Update, which times long taps, runs only between _down and _up or
			// _push.
			enabled = false;
		}

		protected void Update()
		{
			if(long_tap_flag_ == false) { return; }

			down_frame_ += Time.deltaTime;
			// At 0.5 seconds the long tap fires; disabling the component and resetting the timer
			// makes it fire once per hold.
			if(0.5f <= down_frame_)
			{
				enabled = false;
				down_frame_ = 0;
				if(owner != null)
				{
					owner.SendMessage("_pushLongIcon", this);
				}
				else
				{
					Debug.LogWarning("owner not found...");
				}
			}
		}

		void _down()
		{
			enabled = true;
			down_frame_ = 0;
		}
		void _up()
		{
			enabled = false;
		}
		void _push()
		{
			enabled = false;

			if(owner != null)
			{
				owner.SendMessage("_pushIcon", this);
			}
			else
			{
				Debug.LogWarning("owner not found...");
			}
		}
		/// <summary>
		/// Unlike _push, which reports to owner, this forwards to the serialized send_object_.
		/// </summary>
		void _pushIcon()
		{
			if(send_object_ != null)
			{
				send_object_.SendMessage("_pushIcon", this);
			}
			else
			{
				Debug.LogWarning("send_object_ not found...");
			}
		}

		void _setVisible()
		{
			other_number_.gameObject.SetActive(false);	
			cost_.gameObject.SetActive(true);
			cost_number_.gameObject.SetActive(true);
		}
	}
}

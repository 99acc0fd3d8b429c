/*
 * A popup for the raid entry limit that switches by WindowType between school picking, gender
 * picking and a confirmation text. openPopupWindow shows only the parts for the chosen type and
 * hooks the matching buttons. A pressed button writes its index into RaidBossMain.limit_select,
 * unhooks all buttons and closes the popup. The school buttons' first positions are saved once and
 * reused as layout slots when only some schools are allowed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ellania.RaidBoss
{
	/// <summary>
	/// Popup for the raid entry limit: picking a school or a gender (one button per limit value,
	/// which sets RaidBossMain.limit_select and closes), confirming the pick, or a plain message.
	/// Names come from the sortie limit data (type 1 at index 0, indexed by the limit value).
	/// </summary>
	public class RaidBossLimitSelectWindow : PopupWindow
	{
		public enum WindowType
		{
			kSelectTypeOne,
			kBelongSchoolSelect,
			kBelongSchoolCheck,
			kCharaGenderSelect,
			kCharaGenderCheck,
		}

		[SerializeField] private SortieLimitData sortie_limit_data_ = null;
		[SerializeField] private GameObject school_select_object_ = null;
		[SerializeField] private GameObject gender_select_object_ = null;
		[SerializeField] private tk2dButton[] school_buttons_ = null;
		[SerializeField] private tk2dButton[] gender_buttons_ = null;
		[SerializeField] private TextMesh select_text_ = null;
		[SerializeField] private string no_select_message_ = "{0}のキャラのみ参戦できます。";

		private Vector3[] school_button_positions_ = null;

		public void openPopupWindow(WindowType in_window_type, string in_title, string in_message, List<KeyValuePair<PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>> in_list)
		{
			// With no title, the message-only Open is used; otherwise the title is shown in white.
			if (string.IsNullOrEmpty(in_title))
			{
				Open(in_message, in_list);
			}
			else
			{
				Open(in_title, Color.white, in_message, in_list);
			}
			_setActive(school_select_object_, in_window_type == WindowType.kBelongSchoolSelect);
			_setActive(gender_select_object_, in_window_type == WindowType.kCharaGenderSelect);
			// Both check types show the select text, which the caller fills with
			// setSelectSchoolText or setSelectGengerText.
			bool check = in_window_type == WindowType.kBelongSchoolCheck || in_window_type == WindowType.kCharaGenderCheck;
			_setActive(select_text_ != null ? select_text_.gameObject : null, check);
			_hookButtons(school_buttons_, in_window_type == WindowType.kBelongSchoolSelect);
			_hookButtons(gender_buttons_, in_window_type == WindowType.kCharaGenderSelect);
		}

		public string getNoSelectLimitMessage(int in_limit_type, int in_limit_list_id)
		{
			return string.Format(no_select_message_, _getLimitName(in_limit_type, in_limit_list_id));
		}

		public void setSelectSchoolText(int in_academy)
		{
			select_text_.text = _getLimitName((int)RaidBossLimitWindow.LimitType.kDestinationAcademy, in_academy);
		}

		public void setSelectGengerText(int in_gender)
		{
			select_text_.text = _getLimitName((int)RaidBossLimitWindow.LimitType.kSelectCharaGender, in_gender);
		}

		/// <summary>
		/// Shows only the school buttons in limit_list, placed in its order on the default slots.
		/// </summary>
		public void setSchoolButtonPosition(int[] limit_list)
		{
			_saveSchoolButtonPositions();
			for (int i = 0; i < school_buttons_.Length; ++i)
			{
				school_buttons_[i].gameObject.SetActive(false);
			}
			// Slots are filled in list order, so limit_list {2, 0} puts button 2 in the first slot
			// and button 0 in the second; entries beyond the slot count are ignored.
			for (int i = 0; i < limit_list.Length && i < school_button_positions_.Length; ++i)
			{
				// Each entry is used as an index into school_buttons_, so it must be below that
				// array's length.
				var button = school_buttons_[limit_list[i]];
				button.gameObject.SetActive(true);
				button.transform.localPosition = school_button_positions_[i];
			}
		}

		public void schoolButtonPositionDefault()
		{
			_saveSchoolButtonPositions();
			for (int i = 0; i < school_buttons_.Length; ++i)
			{
				school_buttons_[i].gameObject.SetActive(true);
				school_buttons_[i].transform.localPosition = school_button_positions_[i];
			}
		}

		private void _saveSchoolButtonPositions()
		{
			// Positions are captured only on the first call, before any rearrangement, so later
			// calls always lay out from the positions the buttons had then.
			if (school_button_positions_ != null) return;
			school_button_positions_ = new Vector3[school_buttons_.Length];
			for (int i = 0; i < school_buttons_.Length; ++i)
			{
				school_button_positions_[i] = school_buttons_[i].transform.localPosition;
			}
		}

		private string _getLimitName(int in_limit_type, int in_limit_list_id)
		{
			// Limit types start at 1, so type 1 reads table 0; the limit value then indexes that
			// table directly.
			return sortie_limit_data_.limit_def_list_[in_limit_type - 1].limit_def_list_[in_limit_list_id].limit_name_;
		}

		private void _hookButtons(tk2dButton[] in_buttons, bool in_hook)
		{
			if (in_buttons == null) return;
			foreach (var button in in_buttons)
			{
				// Removing the handler before adding it leaves one handler per button, however
				// often the window is reopened.
				button.ButtonPressedEvent -= _pushLimitButton;
				if (in_hook) button.ButtonPressedEvent += _pushLimitButton;
			}
		}

		private void _pushLimitButton(tk2dButton in_button)
		{
			// The button's index in its own array is the limit value; school buttons are searched
			// first, then gender buttons.
			int index = System.Array.IndexOf(school_buttons_, in_button);
			if (index < 0) index = System.Array.IndexOf(gender_buttons_, in_button);
			RaidBossMain main = Singleton<RaidBossMain>.instance;
			main.playSe("select");
			main.limit_select = index;
			// Unhooking both sets before closing keeps a second press from changing limit_select
			// again.
			_hookButtons(school_buttons_, false);
			_hookButtons(gender_buttons_, false);
			Close();
		}

		private static void _setActive(GameObject in_object, bool in_active)
		{
			if (in_object != null) in_object.SetActive(in_active);
		}
	}
}

/*
 * Two debug-menu items, each building a full-width button row inside the menu's parent rect. Bool
 * shows and toggles a boolean read through a ValueAccessor. It polls the value on every menu
 * Update and caches the last value seen, so the label and on_update change only when the value
 * really changes. Delegate shows a fixed label and runs a stored action on click. Both create
 * their label only in CreateGUIObject, so code that touches the label must cope with it not
 * existing yet.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DebugUGUI;

namespace DebugMenu
{
	public class Bool : Item
	{
		ValueAccessor<bool> accessor_;
		/// <summary>
		/// Value seen at the last check, seeded in the constructor so the first Update raises no
		/// event unless the value changed after construction.
		/// </summary>
		bool last_;

		/// <summary>
		/// Null until CreateGUIObject runs, which is why UpdateGUI checks it.
		/// </summary>
		Text text_;

		public event Action on_update;

		public Bool(string name, ValueAccessor<bool> accessor) : base(name)
		{
			accessor_ = accessor;
			last_ = accessor_.value;
		}

		public bool value
		{
			get
			{
				return accessor_.value;
			}

			set
			{
				// Writes straight through without CheckValue, so the label and on_update catch up
				// only on the next Update.
				accessor_.value = value;
			}
		}

		public override GameObject CreateGUIObject(Menu menu, GUIObjectCreater creater, RectTransform parent)
		{
			Button button = creater.CreateButton();
			button.name = name;
			RectTransform button_transform = button.GetComponent<RectTransform>();
			button_transform.SetParent(parent, false);
			// Top pivot, anchors along the top edge and a bottom offset of -item_height give a
			// full-width row exactly item_height tall, e.g. 30 units for an item_height of 30.
			button_transform.pivot = new Vector2(0.5f, 1);
			button_transform.anchorMin = new Vector2(0.0f, 1.0f);
			button_transform.anchorMax = new Vector2(1.0f, 1.0f);
			button_transform.offsetMin = new Vector2(0f, -menu.item_height);
			button_transform.offsetMax = new Vector2(0f, 0f);

			button.onClick.AddListener(OnClick);

			text_ = creater.CreateText();
			text_.name = "Text";
			RectTransform text_transform = text_.GetComponent<RectTransform>();
			text_transform.SetParent(button_transform, false);
			text_transform.anchorMin = new Vector2(0.0f, 0.0f);
			text_transform.anchorMax = new Vector2(1.0f, 1.0f);
			text_transform.offsetMin = new Vector2(0f, 0f);
			text_transform.offsetMax = new Vector2(0f, 0f);
			text_.alignment = TextAnchor.MiddleCenter;

			UpdateGUI();

			return button.gameObject;
		}

		public override void Update(Menu menu)
		{
			CheckValue();
		}

		void OnClick()
		{
			// Toggles through the accessor and then checks at once, so the label and event follow
			// the click without waiting for Update.
			accessor_.value = !accessor_.value;

			CheckValue();
		}

		void UpdateGUI()
		{
			if (text_ != null)
			{
				// Label is the name, a colon and the cached value, e.g. "Mute:True".
				text_.text = name + ":" + last_;
			}
		}

		void CheckValue()
		{
			bool value = accessor_.value;
			// Only a change raises on_update; the cache and label are updated first, so handlers
			// see them already in step with the new value.
			if (last_.CompareTo(value) != 0)
			{
				last_ = value;
				UpdateGUI();

				if (on_update != null)
				{
					on_update();
				}
			}
		}
	}
}

namespace DebugMenu
{
	public class Delegate : Item
	{
		System.Action delegate_;

		public Delegate(string name, System.Action execute_delegate) : base(name)
		{
			delegate_ = execute_delegate;
		}

		public Delegate(string name, System.Action<Delegate> execute_delegate) : base(name)
		{
			if (execute_delegate != null)
			{
				// Wraps the callback so it receives this item; a null callback leaves delegate_
				// null and clicks then do nothing.
				delegate_ = () => execute_delegate(this);
			}
		}

		public override GameObject CreateGUIObject(Menu menu, GUIObjectCreater creater, RectTransform parent)
		{
			Button button = creater.CreateButton();
			button.name = name;
			RectTransform button_transform = button.GetComponent<RectTransform>();
			button_transform.SetParent(parent, false);
			button_transform.pivot = new Vector2(0.5f, 1);
			button_transform.anchorMin = new Vector2(0.0f, 1.0f);
			button_transform.anchorMax = new Vector2(1.0f, 1.0f);
			button_transform.offsetMin = new Vector2(0f, -menu.item_height);
			button_transform.offsetMax = new Vector2(0f, 0f);

			button.onClick.AddListener(OnClick);

			Text text = creater.CreateText();
			text.name = "Text";
			text.text = "(x)" + name;
			RectTransform text_transform = text.GetComponent<RectTransform>();
			text_transform.SetParent(button_transform, false);
			text_transform.anchorMin = new Vector2(0.0f, 0.0f);
			text_transform.anchorMax = new Vector2(1.0f, 1.0f);
			text_transform.offsetMin = new Vector2(0f, 0f);
			text_transform.offsetMax = new Vector2(0f, 0f);
			text.alignment = TextAnchor.MiddleCenter;

			return button.gameObject;
		}

		public void OnClick()
		{
			if (delegate_ != null)
			{
				delegate_();
			}
		}
	}
}

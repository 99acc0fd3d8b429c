/*
 * A debug-menu entry that opens a log viewer as its own group. CreateGUIObject builds one of two
 * layouts, chosen by whether the menu's current group is this item. One is a row button that makes
 * the item current. The other is a full-size view with a title button back to the parent group, a
 * vertical ScrollRect sized from the logger's logs, and a scrollbar on the right edge. Activation
 * resets the scrolling and detail flags, and deactivation clears the stored detail strings.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using DebugUGUI;

public class GUIConsoleDebugMenuItem : DebugMenu.SelectableItem
{
	/// <summary>
	/// Supplies the logs read when the open view is built; it must not be null when this item is
	/// the current group.
	/// </summary>
	ConsoleLogger logger_;
	bool detail_;
	string detail_type_;
	string detail_condition_;
	string detail_stack_trace_;

	/// <summary>
	/// Reset to true on every activation.
	/// </summary>
	bool scroll_last_ = true;

	public GUIConsoleDebugMenuItem(string name, ConsoleLogger logger) : base(name)
	{
		logger_ = logger;

		on_active += OnActive;
		on_deactive += OnDeactive;
	}

	public override GameObject CreateGUIObject(DebugMenu.Menu menu, GUIObjectCreater creater, RectTransform parent)
	{
		GameObject gameobject = null;

		// Picks the layout: the closed row button, or the open view once this item is the current
		// group.
		if (menu.current_group != this)
		{
			// 自分が現在のグループじゃないのでメニューが出るボタン
			Button group_button = creater.CreateButton();
			group_button.name = name;
			RectTransform group_button_transform = group_button.GetComponent<RectTransform>();
			group_button_transform.SetParent(parent, false);
			group_button_transform.pivot = new Vector2(0.5f, 1);
			group_button_transform.anchorMin = new Vector2(0.0f, 1.0f);
			group_button_transform.anchorMax = new Vector2(1.0f, 1.0f);
			group_button_transform.offsetMin = new Vector2(0f, -menu.item_height);
			group_button_transform.offsetMax = new Vector2(0f, 0f);

			group_button.onClick.AddListener
			(
				() =>
				{
					// Selecting the row makes this item the current group.
					menu.current_group = this;
				}
			);

			Text group_button_text = creater.CreateText();
			group_button_text.name = "Text";
			RectTransform group_button_text_transform = group_button_text.GetComponent<RectTransform>();
			group_button_text_transform.SetParent(group_button_transform, false);
			group_button_text_transform.anchorMin = new Vector2(0.0f, 0.0f);
			group_button_text_transform.anchorMax = new Vector2(1.0f, 1.0f);
			group_button_text_transform.offsetMin = new Vector2(0f, 0f);
			group_button_text_transform.offsetMax = new Vector2(0f, 0f);
			group_button_text.text = name + " >>";
			group_button_text.alignment = TextAnchor.MiddleCenter;

			gameobject = group_button.gameObject;
		}
		else
		{
			// Empty container stretched over the whole parent to hold the open view's title,
			// scroll area and scrollbar.
			gameobject = new GameObject(name);
			
			RectTransform recttransform = gameobject.AddComponent<RectTransform>();
			recttransform.SetParent(parent, false);
			recttransform.anchorMin = new Vector2(0.0f, 0.0f);
			recttransform.anchorMax = new Vector2(1.0f, 1.0f);
			recttransform.offsetMin = new Vector2(0f, 0f);
			recttransform.offsetMax = new Vector2(0f, 0f);

			Button close_button = creater.CreateButton();
			close_button.name = "GroupTitle";
			RectTransform close_button_transform = close_button.GetComponent<RectTransform>();
			close_button_transform.SetParent(recttransform, false);
			close_button_transform.pivot = new Vector2(0.5f, 1);
			close_button_transform.anchorMin = new Vector2(0.0f, 1.0f);
			close_button_transform.anchorMax = new Vector2(1.0f, 1.0f);
			close_button_transform.offsetMin = new Vector2(0f, -menu.item_height);
			// The right offset leaves two horizontal_spcae widths free beside the title; e.g. a
			// space of 10 makes the title end 20 units short of the right edge.
			close_button_transform.offsetMax = new Vector2(-(menu.horizontal_spcae + menu.horizontal_spcae), 0f);

			close_button.onClick.AddListener
			(
				() =>
				{
					// The title button returns the menu to the parent group.
					menu.current_group = GetParent();
				}
			);

			Text close_button_text = creater.CreateText();
			close_button_text.name = "Text";
			RectTransform close_button_text_transform = close_button_text.GetComponent<RectTransform>();
			close_button_text_transform.SetParent(close_button_transform, false);
			close_button_text_transform.anchorMin = new Vector2(0.0f, 0.0f);
			close_button_text_transform.anchorMax = new Vector2(1.0f, 1.0f);
			close_button_text_transform.offsetMin = new Vector2(0f, 0f);
			close_button_text_transform.offsetMax = new Vector2(0f, 0f);
			close_button_text.text = "<< " + name;
			close_button_text.alignment = TextAnchor.MiddleCenter;

			GameObject scroll_rect_group = new GameObject("ScrollRect");
			RectTransform scroll_rect_group_transform = scroll_rect_group.AddComponent<RectTransform>();
			scroll_rect_group_transform.SetParent(recttransform, false);
			scroll_rect_group_transform.anchorMin = new Vector2(0.0f, 0.0f);
			scroll_rect_group_transform.anchorMax = new Vector2(1.0f, 1.0f);
			scroll_rect_group_transform.offsetMin = new Vector2(menu.horizontal_spcae, 0f);
			// Inset by horizontal_spcae on the left and right and by one row plus item_space from
			// the top, so with item_height 30 and item_space 5 the list starts 35 units below the
			// top.
			scroll_rect_group_transform.offsetMax = new Vector2(-menu.horizontal_spcae, -(menu.item_height + menu.item_space));

			ScrollRect scroll_rect = scroll_rect_group.AddComponent<ScrollRect>();
			scroll_rect.horizontal = false;
			scroll_rect.vertical = true;

			GameObject contents_gameobject = new GameObject("Contents");
			RectTransform contents_transform = contents_gameobject.AddComponent<RectTransform>();
			contents_transform.SetParent(scroll_rect_group_transform, false);
			scroll_rect.content = contents_transform;
			contents_transform.pivot = new Vector2(0.5f, 1);
			contents_transform.anchorMin = new Vector2(0.0f, 1.0f);
			contents_transform.anchorMax = new Vector2(1.0f, 1.0f);
			contents_transform.offsetMin = new Vector2(0.0f, 0.0f);
			contents_transform.offsetMax = new Vector2(0.0f, 0.0f);

			float height = 0.0f;
			// Height grows by item_space per log, e.g. 12 logs with item_space 5 give 60;
			// detail_condition_ ends holding the last log's condition, or keeps its old value when
			// there are no logs.
			foreach (var log in logger_.logs)
			{
				detail_condition_ = log.condition_;
				height += menu.item_space;
			}

			if (!scroll_last_ && !detail_ && detail_type_ != null && detail_condition_ != null && detail_stack_trace_ == null)
			{
			}

			// Sizes Contents along its top anchors, so the ScrollRect's scroll range follows the
			// log count.
			contents_transform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);

			Scrollbar scroll_bar = creater.CreateScrollbar();
			scroll_bar.name = "Scrollbar";
			scroll_bar.direction = Scrollbar.Direction.BottomToTop;
			RectTransform scroll_bar_transform = scroll_bar.GetComponent<RectTransform>();
			scroll_bar_transform.SetParent(recttransform, false);
			scroll_bar_transform.anchorMin = new Vector2(1.0f, 0.0f);
			scroll_bar_transform.anchorMax = new Vector2(1.0f, 1.0f);
			// Sits in the right-hand strip of width horizontal_spcae, matching the scroll area's
			// inset, and starts below the title like the scroll area.
			scroll_bar_transform.offsetMin = new Vector2(-menu.horizontal_spcae, 0f);
			scroll_bar_transform.offsetMax = new Vector2(0f, -(menu.item_height + menu.item_space));

			// Linking the scrollbar lets the ScrollRect drive it and follow it.
			scroll_rect.verticalScrollbar = scroll_bar;
		}



		return gameobject;
	}

	void OnActive()
	{
		scroll_last_ = true;
		detail_ = false;
	}

	void OnDeactive()
	{
		detail_type_ = null;
		detail_condition_ = null;
		detail_stack_trace_ = null;
	}
}

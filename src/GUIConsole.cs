/*
 * On Start, this MonoBehaviour builds an on-screen log console under its own transform: a hidden
 * canvas, a background panel, and a two-way ScrollRect whose Contents rect hangs from the top
 * edge. It loads widget prefabs through GUIObjectCreater. When the scene has no EventSystem, it
 * adds one with standalone and touch input modules. Unless a logger was set earlier, it creates a
 * ConsoleLogger sized by max_log_ and hooks its add, remove and clear events. The draw_background
 * setter moves the scroll area into or out of the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DebugUGUI;

public class GUIConsole : MonoBehaviour
{
	ConsoleLogger logger_;
	/// <summary>
	/// Setting this before Initialize runs supplies the logger, and Initialize then skips creating
	/// its own.
	/// </summary>
	public ConsoleLogger logger { get { return logger_; } set { SetLogger(value); } }

	ConsoleLogger.FilterFlags filter_flags_ = ConsoleLogger.FilterFlags.kAll;
	/// <summary>
	/// The setter only stores the flags.
	/// </summary>
	public ConsoleLogger.FilterFlags filter_flags { get { return filter_flags_; } set { SetFilter(value); } }

	[SerializeField] int max_log_ = 100;
	[SerializeField] bool auto_scroll_to_last_ = true;
	[SerializeField] bool draw_background_ = true;

	/// <summary>
	/// The setter needs the transforms built by Initialize; before that they are null.
	/// </summary>
	public bool draw_background { get { return draw_background_; } set { SetDrawBackground(value); } }

	GUIObjectCreater gui_object_creater_;

	RectTransform canvas_transform_;
	RectTransform panel_transform_;
	RectTransform scroll_rect_transform_;
	RectTransform contents_transform_;

	public void Initialize()
	{
		gui_object_creater_ = Resources.Load<GUIObjectCreater>("Debug/GUIObjectCreater");

		// Without the prefab asset nothing is built, and every transform field stays null.
		if (gui_object_creater_ == null)
		{
			Debug.LogWarning("Debug/GUIObjectCreater is not found.");
			return;
		}

		EventSystem[] event_systems = GameObject.FindObjectsOfType<EventSystem>();
		// UI input needs an EventSystem, so one is created only when none exists, which avoids
		// duplicates.
		if (0 >= event_systems.Length)
		{
			GameObject event_system_gameobject = new GameObject("EventSystem");
			event_system_gameobject.AddComponent<EventSystem>();
			event_system_gameobject.AddComponent<StandaloneInputModule>();
			event_system_gameobject.AddComponent<TouchInputModule>();
		}

		GameObject canvas_gameobject = gui_object_creater_.CreateCanvas();
		canvas_gameobject.name = "Canvas";
		// Created inactive, so the console starts hidden.
		canvas_gameobject.SetActive(false);
		Canvas canvas = canvas_gameobject.GetComponent<Canvas>();
		canvas_transform_ = canvas.GetComponent<RectTransform>();
		canvas_transform_.SetParent(transform, false);
		canvas_transform_.anchorMin = new Vector2(0.0f, 0.0f);
		canvas_transform_.anchorMax = new Vector2(1.0f, 1.0f);
		canvas_transform_.offsetMin = new Vector2(0.0f, 0.5f);
		canvas_transform_.offsetMax = new Vector2(-0.5f, 0.0f);

		GameObject panel_gameobject = gui_object_creater_.CreatePanel();
		panel_gameobject.name = "Panel";
		panel_transform_ = panel_gameobject.GetComponent<RectTransform>();
		panel_transform_.SetParent(canvas_transform_, false);
		panel_gameobject.SetActive(false);

		// ScrollRectをテキスト表示に使用する
		GameObject scroll_rect_gameobject = new GameObject("ScrollRect");
		scroll_rect_transform_ = scroll_rect_gameobject.AddComponent<RectTransform>();
		scroll_rect_transform_.SetParent(canvas_transform_, false);
		scroll_rect_transform_.anchorMin = new Vector2(0.0f, 0.0f);
		scroll_rect_transform_.anchorMax = new Vector2(1.0f, 1.0f);
		scroll_rect_transform_.offsetMin = new Vector2(0.0f, 0.0f);
		scroll_rect_transform_.offsetMax = new Vector2(0.0f, 0.0f);

		ScrollRect scroll_rect = scroll_rect_gameobject.AddComponent<ScrollRect>();
		scroll_rect.horizontal = true;
		scroll_rect.vertical = true;

		GameObject contents_gameobject = new GameObject("Contents");
		contents_transform_ = contents_gameobject.AddComponent<RectTransform>();
		contents_transform_.SetParent(scroll_rect_transform_, false);
		scroll_rect.content = contents_transform_;
		// Top pivot and top-edge anchors keep Contents pinned to the top, so a taller Contents
		// extends downward.
		contents_transform_.pivot = new Vector2(0.5f, 1);
		contents_transform_.anchorMin = new Vector2(0.0f, 1.0f);
		contents_transform_.anchorMax = new Vector2(1.0f, 1.0f);
		contents_transform_.offsetMin = new Vector2(0.0f, 0.0f);
		contents_transform_.offsetMax = new Vector2(0.0f, 0.0f);

		// Runs only after every transform exists, placing the scroll area under the panel or
		// directly under the canvas.
		SetDrawBackground(draw_background_);

		if (logger_ == null)
		{
			// The new logger is sized by max_log_ and registered for log callbacks before its
			// events are hooked through SetLogger.
			ConsoleLogger logger = new ConsoleLogger();
			logger.Initialize(max_log_);
			logger.RegisterLogCallback();
			SetLogger(logger);
		}
	}

	void Start()
	{
		Initialize();
	}

	void SetLogger(ConsoleLogger logger)
	{
		// Unhooks the old logger first, so re-setting the same logger or replacing it never leaves
		// these handlers attached twice or on the old one.
		if (logger_ != null)
		{
			logger_.on_add_log -= OnAddLog;
			logger_.on_remove_log -= OnRemoveLog;
			logger_.on_clear_log -= OnClearLog;
		}

		logger_ = logger;

		if (logger_ != null)
		{
			logger_.on_add_log += OnAddLog;
			logger_.on_remove_log += OnRemoveLog;
			logger_.on_clear_log += OnClearLog;
		}
	}
	void SetFilter(ConsoleLogger.FilterFlags flags)
	{
		filter_flags_ = flags;
	}

	void SetDrawBackground(bool flag)
	{
		draw_background_ = flag;

		// SetParent with worldPositionStays false keeps the stretch anchors, so the scroll area
		// fills whichever parent it lands on.
		if (draw_background_)
		{
			scroll_rect_transform_.SetParent(panel_transform_, false);
			panel_transform_.gameObject.SetActive(true);
		}
		else
		{
			scroll_rect_transform_.SetParent(canvas_transform_, false);
			panel_transform_.gameObject.SetActive(false);
		}
	}

	void OnAddLog(ConsoleLogger.LogData log)
	{
		if (auto_scroll_to_last_)
		{
		}
	}

	void OnRemoveLog(ConsoleLogger.LogData log)
	{

	}

	void OnClearLog()
	{
		
	}
}

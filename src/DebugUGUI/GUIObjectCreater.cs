/*
 * Asset holding a prefab for each debug UI widget; each Create method clones one prefab with
 * Instantiate and returns the clone or its named component, unparented, so callers place and lay
 * it out. GUIConsole loads it from Resources under "Debug/GUIObjectCreater". A prefab lacking the
 * requested component yields null from GetComponent.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

namespace DebugUGUI
{
	[Serializable]
	public class GUIObjectCreater : ScriptableObject
	{
		[SerializeField] GameObject canvas_prefab_;
		[SerializeField] GameObject panel_prefab_;
		[SerializeField] GameObject text_prefab_;
		[SerializeField] GameObject button_prefab_;
		[SerializeField] GameObject scrollbar_prefab_;
		[SerializeField] GameObject slider_prefab_;

		public GameObject CreateCanvas()
		{
			return Instantiate(canvas_prefab_) as GameObject;
		}

		public GameObject CreatePanel()
		{
			return Instantiate(panel_prefab_) as GameObject;
		}

		public Text CreateText()
		{
			return (Instantiate(text_prefab_) as GameObject).GetComponent<Text>();
		}

		public Button CreateButton()
		{
			return (Instantiate(button_prefab_) as GameObject).GetComponent<Button>();
		}

		public Scrollbar CreateScrollbar()
		{
			return (Instantiate(scrollbar_prefab_) as GameObject).GetComponent<Scrollbar>();
		}

		public Slider CreateSlider()
		{
			return (Instantiate(slider_prefab_) as GameObject).GetComponent<Slider>();
		}
	}
}

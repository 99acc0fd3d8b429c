/*
 * Bottom launcher that turns a pressed panel into a scene name and disables the panel for the
 * screen already shown. Awake gathers every LauncherPanel below it, inactive ones included; Start
 * gives each panel this controller as owner and applies the enable rule. A press goes from the
 * panel to PushLauncherButton, which raises the event with the scene name and then records the new
 * type.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ellania.Portal {
	public delegate void PushEventHandler(string in_scene_name);
	public class LauncherController : MonoBehaviour {
		public event PushEventHandler _push_event {
			add { _push_event_handler += value; }
			remove { _push_event_handler -= value; }
		}
		private event PushEventHandler _push_event_handler;

		public const string Scene_Home = "Home";
		public const string Scene_Party = "Branch";
		public const string Scene_Gacha = "Gasha";
		public const string Scene_Shop = "Shop";
		public const string Scene_Friend = "Friend_main";

		/// <summary>
		/// Order matches LauncherType, so the enum value indexes this array: Party is 1 and maps to
		/// "Branch". None has no entry, so passing it would index past the five names and throw.
		/// </summary>
		public readonly string[] SceneList = new string[] 
		{
			Scene_Home,
			Scene_Party,
			Scene_Gacha,
			Scene_Shop,
			Scene_Friend
		}; //シーン遷移の文字列リスト

		public Transform transform {
			get;
			private set;
		}

		public enum LauncherType {
			Home,
			Party,
			Gasha,
			Shop,
			Friend,
			None
		}
		
		[SerializeField]
		private LauncherType _current_launcher_type; //上部メニューで表示するシーンの種類

		private List<LauncherPanel> _panel_list; //各ランチャーボタンオブジェクト

		public void PushLauncherButton(LauncherType in_type)
		{
			Debug.Log(SceneList[(int)in_type]);
			if(_push_event_handler != null) {
				_push_event_handler(SceneList[(int)in_type]);
			}
			// The event fires before the stored type changes, so handlers still see the previous
			// type here.
			_current_launcher_type = in_type;
		}

		public void SetEnablePanel() {
			foreach(LauncherPanel l_panel in _panel_list) {
				_SetEnablePanel(_current_launcher_type, l_panel);
			}
		}

		/// <summary>
		/// Applies the rule for the given type without storing it; a later SetEnablePanel() reverts
		/// to the stored type.
		/// </summary>
		public void SetEnablePanel(LauncherType in_type) {
			foreach(LauncherPanel l_panel in _panel_list) {
				_SetEnablePanel(in_type, l_panel);
			}
		}
		
		public void EnablePanel(bool in_enabled ) {
			foreach(LauncherPanel l_panel in _panel_list) {
				l_panel.setButtonEnable( in_enabled );
			}
		}
		
		void Awake () {
			transform = base.transform;
			_panel_list = new List<LauncherPanel>(this.GetComponentsInChildren<LauncherPanel>(true));
		}

		void Start () {
			foreach(LauncherPanel l_panel in _panel_list) {
				l_panel.SetOwner(this);
				_SetEnablePanel(_current_launcher_type, l_panel);
			}
		}

		void OnDestroy() {
			
		}
		
		private void _SetEnablePanel(LauncherType in_type, LauncherPanel in_panel) {
			// The panel of the current screen is disabled and every other panel enabled.
			if(in_type == in_panel._launcher_type) {
				in_panel.setButtonEnable( false );
			} else {
				in_panel.setButtonEnable( true );
			}
		}
	}
}

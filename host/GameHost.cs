// The start's host: what Unity does before the game's own code runs. It registers the assets that the
// start path loads (the GameSystem prefab, System/GameData, the Java side of the device plug-in), builds
// the first scene (a GameSystemInitializer whose scene object carries BootMain and the Boot state
// machine) and runs the frame loop. Art is blank: placeholder objects stand where the prefab names them.
using System;
using System.IO;
using System.Reflection;
using HutongGames.PlayMaker;
using UnityEngine;
using ellania;
using ellania.Boot;
using ellania.Portal;

public static class GameHost
{
	const BindingFlags kFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static PlayMakerFSM BootFsm { get; private set; }
	public static string BootState { get { return BootFsm != null ? BootFsm.ActiveStateName : null; } }

	/// <summary>Registers what Resources.Load and the plug-ins' Java classes give the start path.</summary>
	public static void RegisterAssets()
	{
		CopyFolder(Path.Combine(AppContext.BaseDirectory, "Assets"), Application.dataFolder);
		AndroidJavaObject.Register("*", Device);

		GameObject camera = Resources.NewPrefab("tk2dCamera");
		camera.AddComponent<Camera>();
		camera.AddComponent<tk2dCamera>();
		camera.AddComponent<tk2dUICamera>();

		GameObject portal = Resources.NewPrefab("PortalManager");
		PortalManager portal_manager = portal.AddComponent<PortalManager>();
		// The header and launcher overlays that Init spawns from the pool and the screens update.
		GameObject header = Child(portal, "Header"), finals = Child(header, "StrongestFinals");
		Set(finals.AddComponent<StrongestFinalsController>(), "manager_", Child(finals, "Emblem").AddComponent<StrongestFinalsEmblemManager>());
		HeaderController header_ctrl = header.AddComponent<HeaderController>();
		Set(header_ctrl, "_strongest_finals_ctrl", finals.GetComponent<StrongestFinalsController>());
		Fill(header_ctrl, 3);
		Set(portal_manager, "_header_ctrl_prefab", header.transform);
		GameObject launcher = Child(portal, "Launcher");
		Fill(launcher.AddComponent<LauncherController>(), 2);
		Set(portal_manager, "_launcher_ctrl_prefab", launcher.transform);
		Fill(portal_manager, 2);

		GameObject system = Resources.NewPrefab("GameSystem");
		GameObject frame = Child(system, "Frame"), fade = Child(system, "Fade"), loading = Child(system, "Loading");
		GameObject touch = Child(system, "Touch"), comm = Child(system, "ClientComm"), popup = Child(system, "PopupWindow");
		Child(system, "ServerWebAccessInitializer").AddComponent<ServerWebAccessInitializer>();
		GameSystem game_system = system.AddComponent<GameSystem>();
		system.AddComponent<AssetProxy>();
		system.AddComponent<ServerComm>();
		// Their Awake sets the instances that the boot and the loading screen use.
		system.AddComponent<AssetBundleData>();
		AssetBundleDownload download = system.AddComponent<AssetBundleDownload>();
		system.AddComponent<AssetBundleLoad>();
		Set(game_system, "tk2d_camera_prefab_", camera);
		Set(game_system, "portal_manager_prefab_", portal);
		Set(game_system, "frame_", Fill(frame.AddComponent<FillImageSpace>(), 2));
		Set(game_system, "fade_", Fill(fade.AddComponent<FadeQuad>(), 2));
		LoadingAnime loading_anime = loading.AddComponent<LoadingAnime>();
		Set(loading_anime, "asset_download_", download);
		// The two backgrounds fade in and out.
		Set(loading_anime, "bg1_", Fading<tk2dSprite, tk2dSpriteAlphaAnimation>(loading, "bg1").Item1);
		Set(loading_anime, "bg2_", Fading<tk2dSprite, tk2dSpriteAlphaAnimation>(loading, "bg2").Item1);
		Set(game_system, "loading_", Fill(loading_anime, 2));
		Set(game_system, "touch_", Fill(touch.AddComponent<TouchEffect>(), 2));
		Set(game_system, "client_comm_", Fill(comm.AddComponent<ClientComm>(), 2));
		// The popup starts hidden: Open shows it, Close hides it once its window has scaled down.
		Set(game_system, "popup_window_", Fill(popup.AddComponent<PopupWindow>(), 3));
		popup.SetActive(false);
		Resources.Register("Prefabs/GameSystem", system);

		GameData game_data = ScriptableObject.CreateInstance<GameData>();
		Resources.Register("System/GameData", game_data);
	}

	/// <summary>The first scene: its scene object (BootMain and the Boot machine) stays inactive until
	/// GameSystemInitializer has set the system up.</summary>
	public static GameSystemInitializer CreateBootScene(string server_path)
	{
		GameObject scene = new GameObject("Boot");
		scene.SetActive(false);
		BootFsm = scene.AddComponent<PlayMakerFSM>();
		BootMain boot = scene.AddComponent<BootMain>();
		Set(boot, "fsm_", BootFsm);
		Set(boot, "server_name_style_", new GUIStyle());
		Set(boot, "product_server_path_", server_path);
		BootFsm.SetFsm(BootGraph());

		GameObject initializer_object = new GameObject("GameSystemInitializer");
		initializer_object.SetActive(false);
		GameSystemInitializer initializer = initializer_object.AddComponent<GameSystemInitializer>();
		Set(initializer, "scene_object_", scene);
		initializer_object.SetActive(true);
		return initializer;
	}

	/// <summary>The Boot machine of the first scene.</summary>
	public static Fsm BootGraph()
	{
		Fsm fsm = new Fsm("Boot");
		fsm.AddState("ServerSelect", new ServerSelectState()).AddTransition("FINISHED", "GetUrl");
		fsm.AddState("GetUrl", new BootGetUrlConnection()).AddTransition("FINISHED", "Connect").AddTransition("Error", "GetUrlError");
		fsm.AddState("Connect", new BootConnectState()).AddTransition("Error", "ConnectError");
		fsm.AddState("GetUrlError", new BootGetUrlErrorState()).AddTransition("FINISHED", "GetUrl");
		fsm.AddState("ConnectError", new BootErrorState()).AddTransition("FINISHED", "Connect");
		return fsm;
	}

	/// <summary>The scene the game has asked the scene manager for, once it has.</summary>
	public static string RequestedScene {
		get { return GameSystem.instance != null && GameSystem.instance.initialized ? GameSystem.scene_manager.current_scene.name_ : null; }
	}

	/// <summary>Ticks until the boot asks for the next scene, shows a popup that waits for a press (an
	/// error state) or fails without one, then lets the scene request play out for a moment; false when
	/// no scene was asked for.</summary>
	public static bool RunBoot(double seconds)
	{
		if (RunFor(() => GameSystem.instance != null && GameSystem.instance.initialized, seconds)) Debug.Log("GameSystem initialized");
		RunFor(() => !string.IsNullOrEmpty(RequestedScene) || PopupButtons().Length > 0
			|| (BootState != null && BootState.EndsWith("Error") && !GameSystem.instance.popup_window.gameObject.activeSelf), seconds);
		if (PopupButtons().Length > 0) WaitForPopup(0);
		if (string.IsNullOrEmpty(RequestedScene)) return false;
		RunFor(() => false, 1.0);
		return true;
	}

	/// <summary>The popup's buttons that wait for a press: those shown once it has opened (none while it
	/// opens, closes or is hidden).</summary>
	public static tk2dButton[] PopupButtons()
	{
		PopupWindow popup = GameSystem.instance.popup_window;
		ScaleAnimation scale = popup.GetComponentInChildren<ScaleAnimation>();
		if (!popup.gameObject.activeSelf || !scale.isEnd() || scale.transform.localScale.x == 0f) return new tk2dButton[0];
		return popup.button_list_.FindAll(b => b.gameObject.activeSelf).ToArray();
	}

	/// <summary>Runs frames until the popup waits for a press, and one more, in which the popup itself sees
	/// that it has opened; its buttons (none when the seconds have passed first).</summary>
	public static tk2dButton[] WaitForPopup(double seconds)
	{
		if (RunFor(() => PopupButtons().Length > 0, seconds)) EngineLoop.Tick();
		return PopupButtons();
	}

	/// <summary>The text that the popup shows.</summary>
	public static string PopupText()
	{
		return string.Join(" ", Array.ConvertAll(GameSystem.instance.popup_window.GetComponentsInChildren<TextMesh>(), t => t.text));
	}

	/// <summary>Runs frames until done() holds or the seconds (wall clock) have passed. Server answers
	/// come on the wall clock, so frames are not counted: each frame lets a millisecond pass.</summary>
	public static bool RunFor(Func<bool> done, double seconds)
	{
		var clock = System.Diagnostics.Stopwatch.StartNew();
		while (!done()) {
			if (clock.Elapsed.TotalSeconds > seconds) return false;
			EngineLoop.Tick();
			System.Threading.Thread.Sleep(1);
		}
		return true;
	}

	// The Java side of the device plug-in (bundle version, UUIDs): there is no Java here.
	static object Device(string method, object[] args)
	{
		switch (method) {
		case "Instance": return (Func<string, object[], object>)Device;
		case "getUUID": case "getRandomUUID": case "getAndroidID": return Guid.NewGuid().ToString();
		case "VersionName": return "1.0.0";
		case "PackageName": return "local.game.client";
		}
		return null;
	}

	static void CopyFolder(string from, string to)
	{
		if (!Directory.Exists(from)) return;
		foreach (string file in Directory.GetFiles(from, "*", SearchOption.AllDirectories)) {
			string target = Path.Combine(to, Path.GetRelativePath(from, file));
			Directory.CreateDirectory(Path.GetDirectoryName(target));
			File.Copy(file, target, true);
		}
	}

	// The popup prefab's parts: its window (a sliced sprite that Open scales up and Close down), two
	// buttons, hidden until Open shows and places those it uses, and its sound.
	static void Popup(PopupWindow popup)
	{
		var window = Fading<tk2dSlicedSprite, ScaleAnimation>(popup.gameObject, "window");
		Set(popup, "window_object_", window.Item1.gameObject);
		Set(popup, "scale_animation_", window.Item2);
		popup.button_list_ = new System.Collections.Generic.List<tk2dButton>();
		for (int i = 0; i < 2; i++) {
			GameObject button = Child(window.Item1.gameObject, "button" + i);
			Fill(button.AddComponent<tk2dSprite>(), 1);
			popup.button_list_.Add(button.AddComponent<tk2dButton>());
			button.SetActive(false);
		}
		Set(popup.popup_window_common_setting, "se_list_", new[] { AudioClip.Create("select", 1, 1, 44100, false) });
	}

	// A sprite (blank art) with an animation that stops at its end, as the prefab's fading parts are.
	static (S, A) Fading<S, A>(GameObject parent, string name) where S : tk2dBaseSprite where A : BaseAnimation
	{
		GameObject part = Child(parent, name);
		S sprite = Fill(part.AddComponent<S>(), 1);
		A animation = Fill(part.AddComponent<A>(), 0);
		Set(animation, "auto_stop_", true);
		return (sprite, animation);
	}

	static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	public static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType) {
			FieldInfo f = t.GetField(field, kFields | BindingFlags.DeclaredOnly);
			if (f != null) { f.SetValue(target, value); return; }
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>What Unity's loader gives a prefab's serialized fields that the scene file leaves empty:
	/// empty lists, arrays and strings, curves, and the game's serializable classes; blank placeholders
	/// for the references (a child object with the component, or a bare child object), as deep as given.
	/// A popup has the parts of the popup prefab.</summary>
	public static T Fill<T>(T target, int depth) where T : class
	{
		Fill(target, (target as Component)?.gameObject, depth);
		return target;
	}

	static object Fill(object target, GameObject owner, int depth)
	{
		if (target is PopupWindow popup && popup.button_list_ == null) Popup(popup);
		for (Type t = target.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields(kFields | BindingFlags.DeclaredOnly)) {
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				if (f.IsInitOnly || f.IsLiteral) continue;
				Type type = f.FieldType;
				object value = f.GetValue(target);
				if (value != null) {
					if (depth > 0 && Nested(type)) Fill(value, owner, depth - 1);
					continue;
				}
				if (type == typeof(string)) f.SetValue(target, string.Empty);
				else if (type.IsArray) f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
				else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(System.Collections.Generic.List<>)) f.SetValue(target, Activator.CreateInstance(type));
				else if (type == typeof(AnimationCurve)) f.SetValue(target, AnimationCurve.EaseInOut(0f, 0f, 0.2f, 1f));
				else if (depth <= 0) continue;
				else if (Nested(type) && type.GetConstructor(kFields, Type.EmptyTypes) != null) f.SetValue(target, Fill(Activator.CreateInstance(type, true), owner, depth - 1));
				else if (owner == null) continue;
				else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) {
					GameObject child = Child(owner, f.Name.Trim('_'));
					f.SetValue(target, Fill(child.AddComponent(type), depth - 1));
				} else if (type == typeof(GameObject)) {
					f.SetValue(target, Child(owner, f.Name.Trim('_')));
				}
			}
		}
		return target;
	}

	// The serializable classes that the loader creates and fills: the game's own and those of no namespace.
	static bool Nested(Type type)
	{
		return type.IsClass && !type.IsAbstract && !type.IsGenericType && !type.IsArray && type.IsDefined(typeof(SerializableAttribute), false)
			&& !typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type) && (type.Namespace == null || type.Assembly == typeof(GameSystem).Assembly);
	}
}

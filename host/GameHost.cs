// The start's host: what Unity does before the game's own code runs. It registers the assets that the
// code loads by path (the GameSystem prefab, System/GameData, the tutorial's overlays, the purchase screen,
// the debug tools' uGUI prefabs, a material) and the Java side of the device plug-in, builds the first
// scene (a GameSystemInitializer whose scene object carries BootMain and the Boot state machine) and runs
// the frame loop. Art is blank: Fill gives a scene's or a prefab's parts what Unity's loader gives them,
// placeholder objects where the fields name them, each with the sprites, colliders, renderers and animations
// that the code reads from it, a blank sprite collection and blank assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using HutongGames.PlayMaker;
using UnityEngine;
using DebugUGUI;
using ellania;
using ellania.Adventure;
using ellania.Boot;
using ellania.Iap;
using ellania.Portal;
using ellania.Tutorial;

public static class GameHost
{
	const BindingFlags kFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static PlayMakerFSM BootFsm { get; private set; }
	public static string BootState { get { return BootFsm != null ? BootFsm.ActiveStateName : null; } }

	/// <summary>Registers what Resources.Load and the plug-ins' Java classes give the game.</summary>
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
		StrongestFinalsController finals_ctrl = finals.AddComponent<StrongestFinalsController>();
		StrongestFinalsEmblemManager emblem = Child(finals, "Emblem").AddComponent<StrongestFinalsEmblemManager>();
		// The emblem's frame fades out at the end of each of its cycles.
		StrongestFinalsEmblemFrameAnimation frame_animation = Child(emblem.gameObject, "emblem_frame_animation").AddComponent<StrongestFinalsEmblemFrameAnimation>();
		Set(frame_animation, "frame_", Fading<tk2dClippedSprite, tk2dSpriteAlphaAnimation>(frame_animation.gameObject, "frame").Item1);
		Set(emblem, "emblem_frame_animation_", Fill(frame_animation, 2));
		Set(finals_ctrl, "manager_", Fill(emblem, 3));
		HeaderController header_ctrl = header.AddComponent<HeaderController>();
		Set(header_ctrl, "_strongest_finals_ctrl", Fill(finals_ctrl, 3));
		Fill(header_ctrl, 6);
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
		Set(game_system, "popup_window_", Fill(popup.AddComponent<PopupWindow>(), 3));
		Resources.Register("Prefabs/GameSystem", system);

		GameData game_data = ScriptableObject.CreateInstance<GameData>();
		Resources.Register("System/GameData", game_data);

		foreach (var (path, part) in kPrefabs) {
			GameObject prefab = Resources.NewPrefab(Path.GetFileName(path));
			Component main = prefab.AddComponent(part);
			if (main is TutorialPopupWindow window) TutorialPopup(window);
			if (Fill(main, 2) is IapFacade facade) Iap(facade);
			Resources.Register(path, prefab);
		}
		Resources.Register("Materials/VertexColorOnly", new Material());
		Resources.Register("Debug/GUIObjectCreater", GUIObjects());
	}

	// The prefabs that the code loads from Resources by path, each with the part that its users read from
	// it: the tutorial's overlays (TutorialController) and the purchase screen (IapState).
	static readonly (string path, Type part)[] kPrefabs = {
		("TutorialData/tutorial_arrow", typeof(TranslationAnimation)), ("TutorialData/tutorial_window", typeof(TutorialWindow)),
		("TutorialData/tutorial_icon", typeof(TutorialIcon)), ("TutorialData/tutorial_accent_frame", typeof(TutorialAccentFrame)),
		("TutorialData/tutorial_image", typeof(TutorialImage)), ("TutorialData/tutorial_popup_window", typeof(TutorialPopupWindow)),
		("TutorialData/tutorial_caltavan_skill_icon", typeof(TutorialCaltavanIcon)), ("TutorialData/tutorial_adventure", typeof(AdventureController)),
		("Prefabs/Iap", typeof(IapFacade)),
	};

	// The tutorial popup's window, which scales up on open and down on its button's tap (the window's
	// _push), stopping at each end.
	static void TutorialPopup(TutorialPopupWindow window)
	{
		ScaleAnimation scale = Fill(Child(window.gameObject, "scale_animation").AddComponent<ScaleAnimation>(), 0);
		Set(scale, "auto_stop_", true);
		Set(window, "scale_animation_", scale);
		tk2dUIItem button = Child(window.gameObject, "button").AddComponent<tk2dUIItem>();
		button.sendMessageTarget = window.gameObject;
		button.SendMessageOnClickMethodName = "_push";
		Set(window, "button_", button);
	}

	// The purchase screen's two product lists (the code shows group 0 in the first, the other groups in
	// the second), of one row each.
	static void Iap(IapFacade facade)
	{
		var lists = new List<IapCpList>();
		for (int i = 0; i < 2; i++) {
			IapCpList list = Fill(Child(facade.gameObject, "cp_list" + i).AddComponent<IapCpList>(), 2);
			Set(list, "cp_item_list_", new List<IapCpItem> { Fill(Child(list.gameObject, "item").AddComponent<IapCpItem>(), 2) });
			lists.Add(list);
		}
		Set(facade, "cp_list_", lists);
	}

	// The debug tools' uGUI prefabs (Debug/GUIObjectCreater), each with the component that the tools read.
	static GUIObjectCreater GUIObjects()
	{
		GUIObjectCreater creater = ScriptableObject.CreateInstance<GUIObjectCreater>();
		foreach (var (name, part) in new[] { ("canvas", typeof(Canvas)), ("panel", typeof(UnityEngine.UI.Image)), ("text", typeof(UnityEngine.UI.Text)),
			("button", typeof(UnityEngine.UI.Button)), ("scrollbar", typeof(UnityEngine.UI.Scrollbar)), ("slider", typeof(UnityEngine.UI.Slider)) }) {
			GameObject prefab = Resources.NewPrefab(name);
			prefab.AddComponent<RectTransform>();
			prefab.AddComponent(part);
			Set(creater, name + "_prefab_", prefab);
		}
		return creater;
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
		if (!Shown(popup)) return new tk2dButton[0];
		return popup.button_list_.FindAll(b => b.gameObject.activeSelf).ToArray();
	}

	/// <summary>Whether the popup is shown and its window has scaled up (not opening, closing or hidden).</summary>
	public static bool Shown(PopupWindow popup)
	{
		ScaleAnimation scale = popup.GetComponentInChildren<ScaleAnimation>();
		return popup.gameObject.activeSelf && scale.isEnd() && scale.transform.localScale.x != 0f;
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
	// buttons (each with its collider), hidden until Open shows and places those it uses, and its sound. The popup starts
	// hidden: Open shows it, Close hides it once its window has scaled down.
	static void Popup(PopupWindow popup)
	{
		var window = Fading<tk2dSlicedSprite, ScaleAnimation>(popup.gameObject, "window");
		Set(popup, "window_object_", window.Item1.gameObject);
		Set(popup, "scale_animation_", window.Item2);
		popup.button_list_ = new System.Collections.Generic.List<tk2dButton>();
		for (int i = 0; i < 2; i++) {
			GameObject button = Child(window.Item1.gameObject, "button" + i);
			Fill(button.AddComponent<tk2dSprite>(), 1);
			button.AddComponent<BoxCollider>();
			popup.button_list_.Add(button.AddComponent<tk2dButton>());
			button.SetActive(false);
		}
		Set(popup.popup_window_common_setting, "se_list_", new[] { AudioClip.Create("select", 1, 1, 44100, false) });
		popup.gameObject.SetActive(false);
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
	/// empty lists, arrays and strings, curves, the game's serializable classes (also a list's entries of
	/// them) and blank assets (a list of assets holds one: its first, which a scene's music plays); blank
	/// placeholders for the references
	/// (a child object with the component, or a bare child object), as deep as given, each with the blank
	/// sprites, colliders, renderers and animations that the code reads from it. A sprite shows a blank
	/// collection, an animation a blank clip that ends; a popup has the parts of the popup prefab, the effect
	/// pool's prefabs those that an effect reads.</summary>
	public static T Fill<T>(T target, int depth) where T : class
	{
		Fill(target, (target as Component)?.gameObject, depth);
		return target;
	}

	static object Fill(object target, GameObject owner, int depth)
	{
		if (target is PopupWindow popup && popup.button_list_ == null) Popup(popup);
		if (target is tk2dBaseSprite sprite && sprite.Collection == null) sprite.Collection = BlankSprites;
		if (target is Animation animation && animation.clip == null) animation.clip = (AnimationClip)AssetBundle.Blank(typeof(AnimationClip), animation.name);
		// The pool clones each of its prefabs under an EffectObject: a prefab carries what the effect reads.
		if (target is ellania.Battle.EffectPrefabList effects) foreach (GameObject prefab in effects.effects_) Beside(prefab, typeof(ellania.Battle.EffectObject), 0);
		if (target is Component self) Beside(self.gameObject, self.GetType(), 0);
		for (Type t = target.GetType(); t != null && t.Assembly != typeof(MonoBehaviour).Assembly; t = t.BaseType) {
			foreach (FieldInfo f in t.GetFields(kFields | BindingFlags.DeclaredOnly)) {
				if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
				if (f.IsInitOnly || f.IsLiteral) continue;
				Type type = f.FieldType;
				object value = f.GetValue(target);
				if (value != null) {
					if (depth > 0 && Nested(type)) Fill(value, owner, depth - 1);
					// A list's entries of the game's serializable classes are parts of the owner too.
					else if (depth > 0 && value is System.Collections.IList entries)
						foreach (object entry in entries) if (entry != null && Nested(entry.GetType())) Fill(entry, owner, depth - 1);
					continue;
				}
				string name = f.Name.Trim('_');
				if (type == typeof(string)) f.SetValue(target, string.Empty);
				else if (Asset(type)) f.SetValue(target, AssetBundle.Blank(type, name));
				else if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))) {
					Type item = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
					Array items = Array.CreateInstance(item, Asset(item) ? 1 : 0);
					if (items.Length > 0) items.SetValue(AssetBundle.Blank(item, name), 0);
					f.SetValue(target, type.IsArray ? items : Activator.CreateInstance(type, items));
				}
				else if (type == typeof(AnimationCurve)) f.SetValue(target, AnimationCurve.EaseInOut(0f, 0f, 0.2f, 1f));
				else if (depth <= 0) continue;
				else if (Nested(type) && type.GetConstructor(kFields, Type.EmptyTypes) != null) f.SetValue(target, Fill(Activator.CreateInstance(type, true), owner, depth - 1));
				else if (owner == null) continue;
				else if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract) {
					GameObject child = Child(owner, name);
					f.SetValue(target, Fill(child.AddComponent(type), depth - 1));
					Beside(child, f, depth - 1);
				} else if (type == typeof(GameObject)) {
					f.SetValue(target, Beside(Child(owner, name), f, depth - 1));
				}
			}
		}
		return target;
	}

	static tk2dSpriteCollectionData blank_sprites_;

	// The sprite collection of blank art, holding no sprites, as a served bundle's blank atlas.
	static tk2dSpriteCollectionData BlankSprites {
		get { return blank_sprites_ ?? (blank_sprites_ = Resources.NewPrefab("BlankSprites").AddComponent<tk2dSpriteCollectionData>()); }
	}

	// The assets that a scene's fields refer to: text, sounds, textures and data assets.
	static bool Asset(Type type)
	{
		return type == typeof(TextAsset) || type == typeof(AudioClip) || typeof(Texture).IsAssignableFrom(type) || typeof(ScriptableObject).IsAssignableFrom(type);
	}

	// What a part carries beside it, blank: the sprites, colliders, renderers, cameras and animations (of the kinds the
	// scenes use) that the code reads from it. A bare object (a field that names a prefab or a part by its object)
	// carries the game's parts read from it too, where the placement goes deeper (they would stand
	// unfilled), but a state machine (the scene's graph).
	static GameObject Beside(GameObject part, MemberInfo subject, int depth)
	{
		bool bare = subject is FieldInfo f && f.FieldType == typeof(GameObject);
		foreach (Type read in Reads(subject)) {
			Type kind = kKinds.TryGetValue(read, out Type k) ? k : read;
			bool art = kKinds.Keys.Any(r => r.IsAssignableFrom(read));
			if (part.GetComponent(read) == null && !kind.IsAbstract && (art || (bare && depth > 0 && read != typeof(PlayMakerFSM))))
				Fill(part.AddComponent(kind), depth);
		}
		return part;
	}

	static readonly Dictionary<Type, Type> kKinds = new Dictionary<Type, Type> {
		{ typeof(tk2dBaseSprite), typeof(tk2dSprite) }, { typeof(Collider), typeof(BoxCollider) }, { typeof(Collider2D), typeof(BoxCollider2D) }, { typeof(Renderer), typeof(MeshRenderer) },
		{ typeof(Camera), typeof(Camera) }, { typeof(tk2dCamera), typeof(tk2dCamera) }, { typeof(Animation), typeof(Animation) },
	};

	static Dictionary<(Module, int), List<Type>> reads_;

	// The components that the game's code reads from a field's object (f.GetComponent<T>(),
	// f.gameObject.GetComponent<T>(), f.renderer, f.animation, also through a local, a copy that the engine makes
	// of it, a method of the game that returns it or one that it is handed to), or, for a class, from its own
	// object; read once from the code itself.
	static List<Type> Reads(MemberInfo subject)
	{
		if (reads_ == null) ScanReads();
		var reads = new List<Type>();
		for (Type t = subject as Type; t != null; t = t.BaseType) reads.AddRange(Reads((t.Module, t.MetadataToken)));
		if (subject is FieldInfo) reads.AddRange(Reads((subject.Module, subject.MetadataToken)));
		return reads;
	}

	// A subject's reads, and those of the game's parameters that it is handed to.
	static List<Type> Reads((Module, int) key, HashSet<(Module, int)> seen = null)
	{
		var reads = new List<Type>(reads_.GetValueOrDefault(key) ?? new List<Type>());
		if ((seen ??= new HashSet<(Module, int)>()).Add(key))
			foreach (var parameter in passed_.GetValueOrDefault(key) ?? new List<(Module, int)>())
				foreach (Type read in Reads(parameter, seen)) Note(reads, read);
		return reads;
	}

	// One part of each kind: the most derived one read.
	static void Note(List<Type> list, Type read)
	{
		if (!list.Exists(r => read.IsAssignableFrom(r))) { list.RemoveAll(r => r.IsAssignableFrom(read)); list.Add(read); }
	}

	// Walks the IL of each method of the game (Walk).
	static void ScanReads()
	{
		reads_ = new Dictionary<(Module, int), List<Type>>();
		passed_ = new Dictionary<(Module, int), List<(Module, int)>>();
		returns_ = new Dictionary<MethodBase, (Module, int)[]>();
		const BindingFlags all = kFields | BindingFlags.Static | BindingFlags.DeclaredOnly;
		foreach (Type t in typeof(GameSystem).Assembly.GetTypes())
			foreach (MethodBase m in t.GetMethods(all).Concat<MethodBase>(t.GetConstructors(all))) Returns(m);
	}

	static Dictionary<MethodBase, (Module, int)[]> returns_;
	// The parameters of the game's methods that each subject is handed to.
	static Dictionary<(Module, int), List<(Module, int)>> passed_;

	// The subjects (fields, or the class itself) whose object a method of the game returns, walked once.
	static (Module, int)[] Returns(MethodBase m)
	{
		if (!returns_.TryGetValue(m, out var subjects)) {
			returns_[m] = null;
			returns_[m] = subjects = Walk(m);
		}
		return subjects;
	}

	// Walks a method's IL: the objects last loaded (this, a parameter, a field, or a local holding one) stay the
	// subject through the engine's calls that give an object of them (gameObject, transform, name, Instantiate,
	// Spawn), through the game's getters that give a field as it is and through the game's methods that
	// return such an object (e.g. an Instantiate of a field, held in a local that any branch sets), and a
	// GetComponent<T>, renderer, collider or animation read on them is noted; the subjects on the stack (lost at
	// a branch) that a call of the game's method hands to its parameters too. Gives the subjects that the
	// method returns.
	static (Module, int)[] Walk(MethodBase m)
	{
		Type t = m.DeclaringType;
		Assembly game = typeof(GameSystem).Assembly;
		(Module, int)[] subject = null, returned = null;
		var locals = new Dictionary<int, (Module, int)[]>();
		var stored = new Dictionary<int, (Module, int)[]>();
		var stack = new List<(Module, int)[]>();
		int loaded = -1;
		foreach (var (name, value, op) in Instructions(m)) {
			int local = name.Length > 6 && name[6] != 's' ? name[6] - '0' : value;
			int pop = Count(op.StackBehaviourPop.ToString()), push = Count(op.StackBehaviourPush.ToString());
			if (name == "ret") pop = m is MethodInfo mi && mi.ReturnType != typeof(void) ? 1 : 0;
			MethodBase called = name is "call" or "callvirt" or "newobj" ? m.Module.ResolveMethod(value, Args(t), m.IsGenericMethod ? m.GetGenericArguments() : null) : null;
			if (called != null) {
				ParameterInfo[] parameters = called.GetParameters();
				pop = parameters.Length + (name != "newobj" && !called.IsStatic ? 1 : 0);
				push = name == "newobj" || (called is MethodInfo c && c.ReturnType != typeof(void)) ? 1 : 0;
				for (int i = 0, at = stack.Count - parameters.Length; called.Module.Assembly == game && i < parameters.Length; i++)
					if (at + i >= 0 && stack[at + i] != null)
						foreach (var key in stack[at + i]) {
							if (!passed_.TryGetValue(key, out var list)) passed_[key] = list = new List<(Module, int)>();
							list.Add((called.Module, parameters[i].MetadataToken));
						}
			}
			if (name == "ldarg.0" && !m.IsStatic) subject = new[] { (t.Module, t.MetadataToken) };
			else if (name.StartsWith("ldarg") && !name.StartsWith("ldarga")) {
				ParameterInfo p = m.GetParameters()[m.IsStatic ? local : local - 1];
				subject = new[] { (m.Module, p.MetadataToken) };
			}
			else if (name == "ldfld" || name == "ldsfld") { FieldInfo f = Field(m, value); subject = new[] { (f.Module, f.MetadataToken) }; }
			else if (name.StartsWith("stloc")) {
				locals[local] = subject;
				stored[local] = Union(stored.GetValueOrDefault(local), Union(subject, loaded >= 0 ? stored.GetValueOrDefault(loaded) : null));
				subject = null;
			}
			else if (name.StartsWith("ldloc") && !name.StartsWith("ldloca")) subject = locals.GetValueOrDefault(local);
			else if (name == "ret") {
				// A returned local (or a copy of one) gives what any branch stored in it.
				returned = Union(returned, Union(subject, loaded >= 0 ? stored.GetValueOrDefault(loaded) : null));
				subject = null;
			}
			else if (name == "call" || name == "callvirt") {
				Type read = called.Name == "GetComponent" && called.IsGenericMethod ? called.GetGenericArguments()[0]
					: called.Name is "get_renderer" or "get_collider" or "get_collider2D" or "get_animation" ? ((MethodInfo)called).ReturnType : null;
				if (read != null && subject != null && !read.ContainsGenericParameters && typeof(Component).IsAssignableFrom(read))
					foreach (var key in subject) {
						if (!reads_.TryGetValue(key, out var list)) reads_[key] = list = new List<Type>();
						Note(list, read);
					}
				Type gives = (called as MethodInfo)?.ReturnType;
				if (called.Module.Assembly == game) subject = subject != null && Getter(called) is FieldInfo f ? new[] { (f.Module, f.MetadataToken) } : Returns(called);
				else if (read != null || gives == null || !(gives == typeof(string) || typeof(UnityEngine.Object).IsAssignableFrom(gives))) subject = null;
			}
			else if (name != "dup" && name != "nop" && name != "castclass" && name != "isinst") subject = null;
			loaded = name.StartsWith("ldloc") && !name.StartsWith("ldloca") ? local : -1;
			stack.RemoveRange(Math.Max(0, stack.Count - pop), Math.Min(pop, stack.Count));
			for (int i = 0; i < push; i++) stack.Add(subject);
			if (op.FlowControl is FlowControl.Branch or FlowControl.Cond_Branch or FlowControl.Return or FlowControl.Throw) stack.Clear();
		}
		return returned;
	}

	// The values that a stack behaviour (Pop1_pop1, Pushi, Push0...) takes or gives.
	static int Count(string behaviour) { return behaviour.EndsWith("0") ? 0 : behaviour.Split('_').Length; }

	static (Module, int)[] Union((Module, int)[] a, (Module, int)[] b)
	{
		return a == null ? b : b == null ? a : a.Union(b).ToArray();
	}

	// The field that a getter of the game gives as it is (get_x() { return x_; }), or null.
	static FieldInfo Getter(MethodBase m)
	{
		if (!m.Name.StartsWith("get_") || m.IsStatic || m.GetParameters().Length > 0) return null;
		var code = Instructions(m).Where(i => i.name is not ("nop" or "stloc.0" or "ldloc.0" or "br.s" or "ret")).ToList();
		return code.Count == 2 && code[0].name == "ldarg.0" && code[1].name == "ldfld" ? Field(m, code[1].value) : null;
	}

	static FieldInfo Field(MethodBase m, int token) { return m.Module.ResolveField(token, Args(m.DeclaringType), m.IsGenericMethod ? m.GetGenericArguments() : null); }
	static Type[] Args(Type t) { return t.IsGenericType ? t.GetGenericArguments() : null; }

	static Dictionary<short, OpCode> codes_;

	// A method's instructions: each opcode's name, its operand (a token, a local's number, or 0) and the opcode.
	static IEnumerable<(string name, int value, OpCode op)> Instructions(MethodBase m)
	{
		if (codes_ == null) codes_ = typeof(OpCodes).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (OpCode)f.GetValue(null)).ToDictionary(o => o.Value);
		byte[] il = m.GetMethodBody()?.GetILAsByteArray() ?? new byte[0];
		for (int i = 0; i < il.Length; ) {
			OpCode op = codes_[il[i] == 0xFE ? (short)(0xFE00 | il[i + 1]) : il[i]];
			i += op.Size;
			int size = op.OperandType switch {
				OperandType.InlineNone => 0, OperandType.ShortInlineBrTarget or OperandType.ShortInlineI or OperandType.ShortInlineVar => 1,
				OperandType.InlineVar => 2, OperandType.InlineI8 or OperandType.InlineR => 8,
				OperandType.InlineSwitch => 4 + 4 * BitConverter.ToInt32(il, i), _ => 4,
			};
			int value = size == 1 ? il[i] : size == 2 ? BitConverter.ToUInt16(il, i) : size == 4 ? BitConverter.ToInt32(il, i) : 0;
			i += size;
			yield return (op.Name, value, op);
		}
	}

	// The serializable classes that the loader creates and fills: the game's own and those of no namespace.
	static bool Nested(Type type)
	{
		return type.IsClass && !type.IsAbstract && !type.IsGenericType && !type.IsArray && type.IsDefined(typeof(SerializableAttribute), false)
			&& !typeof(UnityEngine.Object).IsAssignableFrom(type) && !typeof(Delegate).IsAssignableFrom(type) && (type.Namespace == null || type.Assembly == typeof(GameSystem).Assembly);
	}
}

/*
 * Builds one system object that persists for the whole game. Initialize loads the GameSystem
 * prefab from Resources and keeps it across scene loads. It stores that prefab's component as the
 * static instance and starts a coroutine. The coroutine creates the UI camera, audio, web access,
 * asset bundle loading, portal, master storage, game data and scene management, each after the
 * parts it depends on. The static accessors read from that instance, so Initialize must have run
 * first.
 */
using System.Collections;
using UnityEngine;
using ellania;
using ellania.Portal;

public class GameSystem : MonoBehaviour {
	/// <summary>
	/// Assigned only in Initialize; while it is non-null, further Initialize calls do nothing.
	/// </summary>
	private static GameSystem	instance_	= null;
	/// <summary>
	/// Set true at the end of InitializeCoroutine, after a one-frame yield.
	/// </summary>
	bool						initialized_		= false;

	tk2dCamera					tk2d_camera_		= null;
	AudioSystem					audio_system_		= null;
	WWWManager					www_manager_		= null;

	AssetBundleLoader			asset_bundle_loader_	= null;
	MasterStorage				master_storage_		= null;

	PortalManager				portal_manager_		= null;

	/// <summary>
	/// Created with the object; its proxy is assigned during initialization and it is disposed in
	/// OnDestroy.
	/// </summary>
	IconManager					icon_manager_		= new IconManager();

	SystemData					system_data_		= null;

	[SerializeField]
	GameObject					tk2d_camera_prefab_		= null;

	[SerializeField]
	GameObject					portal_manager_prefab_	= null;

	[SerializeField]
	FillImageSpace				frame_				= null;

	[SerializeField]
	FadeQuad					fade_				= null;

	[SerializeField]
	LoadingAnime				loading_			= null;

	[SerializeField]
	TouchEffect					touch_				= null;

	[SerializeField]
	ClientComm					client_comm_		= null;

	[SerializeField]
	PopupWindow					popup_window_		= null;

	[SerializeField]
	private	GameData			game_data_		= null;

	[SerializeField]
	SceneManager				scene_manager_		= new SceneManager();

	public AudioSystem audio_system{
		get {return audio_system_;}
	}

	public WWWManager www_manager{
		get {return www_manager_;}
	}

	public ClientComm cliant_comm {
		get { return client_comm_; }
	}

	public AssetBundleLoader asset_bundle_loader {
		get { return asset_bundle_loader_; }
	}

	public IconManager icon_manager {
		get { return icon_manager_; }
	}

	public FadeQuad fade {
		get { return fade_; }
	}

	public LoadingAnime loading {
		get { return loading_; }
	}

	public PopupWindow popup_window {
		get { return popup_window_; }
	}

	public GameData game_data {
		get { return game_data_; }
	}

	public SystemData system_data {
		get { return system_data_; }
	}

	public bool initialized { get { return initialized_; } }

	public static GameSystem instance	{ get { return instance_; } }
	/// <summary>
	/// These static accessors dereference instance_, so calling them before Initialize throws a
	/// NullReferenceException.
	/// </summary>
	public static SceneManager scene_manager { get { return instance_.scene_manager_; } }
	public static MasterStorage master_storage { get { return instance_.master_storage_; } }
	public static PortalManager portal_manager{ get { return instance.portal_manager_; } }

	/// <summary>
	/// Only the first call creates the system; later calls, even while setup is still running,
	/// neither create anything nor invoke their callback.
	/// </summary>
	public static void Initialize(System.Action callback) {

		if(instance_ == null) {
			Object l_prefab		= Resources.Load("Prefabs/" + "GameSystem");

			GameObject l_object	=
				Instantiate(l_prefab, Vector3.zero, Quaternion.identity) as GameObject;
			DontDestroyOnLoad(l_object);
			// Renames the clone to the prefab name, dropping the "(Clone)" suffix Unity appends.
			l_object.name		= l_prefab.name;

			instance_ = l_object.GetComponent<GameSystem>();
			instance_.StartCoroutine(instance_.InitializeCoroutine(callback));
		}

	}

	private IEnumerator InitializeCoroutine(System.Action callback){

		Screen.orientation = ScreenOrientation.Portrait;

		GameObject l_camera_object	= Instantiate(tk2d_camera_prefab_) as GameObject;
		l_camera_object.name		= tk2d_camera_prefab_.name;
		l_camera_object.transform.parent		= transform;
		l_camera_object.transform.localPosition	= new Vector3(0, 0, -100);
		tk2d_camera_ = l_camera_object.GetComponent<tk2dCamera>();

		Camera l_camera			= l_camera_object.GetComponent<Camera>();
		// Renders only this object's layer; for layer 5 the mask is 1 << 5 = 32. Depth 50 draws it
		// after cameras with lower depth.
		l_camera.cullingMask	= 1 << gameObject.layer;
		l_camera.depth			= 50;

		tk2dUICamera l_ui_camera = l_camera_object.GetComponent<tk2dUICamera>();
		// UI raycasts use the same mask, so touches only reach what this camera draws.
		l_ui_camera.AssignRaycastLayerMask(l_camera.cullingMask);

		touch_.touch_camera = tk2d_camera_;

		GameObject l_audio_object = new GameObject("AudioSystem");
		l_audio_object.transform.parent = transform;
		audio_system_ = l_audio_object.AddComponent<AudioSystem>();
		// Volumes are stored as integer steps and scaled by 0.1, so the defaults 6 and 10 give 0.6
		// and 1.0.
		audio_system_.bgm_volume	= PlayerPrefs.GetInt("valume_bgm", 6) * 0.1f;
		audio_system_.se_volume		= PlayerPrefs.GetInt("volume_se", 10) * 0.1f;
		audio_system_.voice_volume	= PlayerPrefs.GetInt("volume_voice", 10) * 0.1f;
		l_audio_object.AddComponent<AudioListener>();

		www_manager_ = gameObject.AddComponent<WWWManager>();
		www_manager_.error_coroutine_ = WWWErrorCoroutine;

		// Needs www_manager_, so it must follow its creation.
		asset_bundle_loader_ = new AssetBundleLoader(www_manager_);

		// Both rely on tk2d_camera_ created above.
		popup_window_.setCamera(tk2d_camera_);
		frame_.SetScreenSize(tk2d_camera_.NativeResolution);

		icon_manager_.proxy = GetComponent<AssetProxy>();

		{
			GameObject l_portal_object	= Instantiate(portal_manager_prefab_) as GameObject;
			l_portal_object.name		= portal_manager_prefab_.name;
			l_portal_object.transform.parent = transform;
			portal_manager_ = l_portal_object.GetComponent<PortalManager>();
		}

		master_storage_ = new MasterStorage();

		if(PlayerPrefs.HasKey("AccountID")) {
			ServerComm.SetAccountID(PlayerPrefs.GetString("AccountID"));
		}

		// Runs only on a launch with no stored UUID: it generates one, saves it and sends a
		// one-time start event. Later launches reuse the saved value.
		if(!PlayerPrefs.HasKey("UUID")) {
			string l_uuid = BundleInfo.GetUUID();
			PlayerPrefs.SetString("UUID", l_uuid);
			PlayerPrefs.Save();
			MetapsAnalyticsScript.TrackEvent("GameStart", "Clear");
		}
		ServerComm.SetUUID(PlayerPrefs.GetString("UUID"));

		GameData l_resources_game_data = Resources.Load<GameData>("System/GameData");
		// Works on a clone of the Resources asset rather than the loaded asset itself.
		game_data_		= Instantiate(l_resources_game_data) as GameData;
		game_data_.name	= l_resources_game_data.name;

		system_data_ = new SystemData();

		scene_manager_.initialize(fade_);

		AppPreference.DebugLogDefinition_setDebug(true);

		// Waits one frame before marking the system ready and calling back.
		yield return null;

		initialized_ = true;

		if(callback != null) {
			callback();
		}
	}

	private IEnumerator WWWErrorCoroutine(WWW www) {
		Debug.LogError("www error:" + www.error + "\nurl=" + www.url);
		yield return null;
	}

	private void _callbackAssetbundleComplete() {
		initialized_ = true;
	}

	void OnDestroy() {
		icon_manager.Dispose();
	}
}

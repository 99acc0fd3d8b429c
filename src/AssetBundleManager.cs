/*
 * Static front end that turns a named request such as "card" or "bgm" into entries and routes each
 * entry to either the download queue or the local load queue. It then starts both queues and
 * reports completion through one pair of success and failure delegates. Each loader queues paths
 * through LoadStorageOrDownloadFile and starts both queues with CallbackDownload and CallbackLoad.
 * Those callbacks return their phase to Wait, and _callEndDelegate fires the caller's delegates
 * only for the phase held in load_type_. Unloading marks entries through AssetBundleData and
 * releases them with UnloadExec. All state is static and shared by every caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
//---------------------------------------
public class AssetBundleManager : SingletonBase<AssetBundleManager>
{
	/// ------------------------------------------------ /
	/// @enum       Mode
	/// @brief      モード
	/// @param[in]          Wait                           待機中
	/// @param[in]          Loading                        読み込み中
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private enum Mode
	{
		/// <summary>
		/// Idle. IsDone needs both phases to be in this state.
		/// </summary>
		Wait,
		/// <summary>
		/// Set only when the matching start call reports that it began work.
		/// </summary>
		Loading
	}
	/// ------------------------------------------------ /
	/// @enum       LoadType
	/// @brief      読み込みタイプ
	/// @param[in]          Download                        ダウンロード
	/// @param[in]          Load                            素材(Prefab[fbx/mesh含む/shader]/texture/音声/UI)
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private enum LoadType
	{
		/// <summary>
		/// Selected when any entry in the batch went to the download queue; the caller's delegates
		/// then follow the download callback.
		/// </summary>
		Download,
		/// <summary>
		/// Default selection that each Load call starts from; the caller's delegates then follow
		/// the local load callback.
		/// </summary>
		Load
	}

    /// <summary>
    /// Each phase is set to Loading in LoadStorageOrDownloadStart and back to Wait by its callback
    /// or by Abort.
    /// </summary>
    private static Mode m_DownloadMode;
    private static Mode m_LoadMode;

    /// <summary>
    /// Both are reset to false at each start, and only the matching callback can set them true.
    /// </summary>
    private static bool m_DownloadSuccess;
    private static bool m_LoadSuccess;
 
    /// <summary>
    /// Each Load call appends to these with +=. They stay registered until one completion of the
    /// selected phase fires them, or until the singleton is destroyed.
    /// </summary>
    private static Action m_SuccessDelegate = null;
    private static Action m_FailureDelegate = null;

    /// <summary>
    /// Decides which phase's completion reaches the caller. Load resets it to Load, and
    /// LoadStorageOrDownload switches it to Download.
    /// </summary>
    private static LoadType load_type_ = LoadType.Load;

	/// ------------------------------------------------ /
	/// @property IsDone
	/// @brief      更新が完了せずに待ち状態
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	public static bool IsDone
    {
        // Also true before any work has started, since both modes begin at Wait.
        get { return m_DownloadMode == Mode.Wait && m_LoadMode == Mode.Wait; }
    }
	/// ------------------------------------------------ /
	/// @property IsSuccess
	/// @brief      成功時にtrue
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	public static bool IsSuccess
    {
        // Holds only after both callbacks have reported success since the last start. A batch
        // whose download callback never ran reports false.
        get { return m_DownloadSuccess && m_LoadSuccess; }
    }
	/// ------------------------------------------------ /
	/// @property IsDonload
	/// @brief      ダウンロード
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	public static bool IsDonload
    {
        // True while the download phase runs, whatever the load phase is doing.
        get { return !(m_DownloadMode == Mode.Wait); }
    }

	/// ------------------------------------------------ /
	/// @method Load
	/// @brief  Addressableファイル読み込
	/// @param[in] scene		シーン名
	/// @param[in] args		パラメータ
	/// @param[in] in_success_action		成功時delegate
	/// @param[in] in_failure_action		失敗時delegate
	/// @return     bool    true : 処理終了。false : データロード。
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	public static bool Load(string scene = null, Dictionary<string, object> args = null, Action in_success_action = null, Action in_failure_action = null)
    {
        // The delegates are appended before the name is checked. With an unknown name they stay
        // registered and fire on the next completion of the selected phase.
        m_SuccessDelegate += in_success_action;
        m_FailureDelegate += in_failure_action;
        // Resets the phase selector; routing inside the loader may switch it to Download.
        load_type_ = LoadType.Load;
        // A null or unrecognized name matches no case, so Load returns false. Every listed name
        // returns its loader's result, and each loader returns true.
        switch(scene)
        {
            case "init":
                return LoadInit();
            case "scene":
                return LoadScene(args);
            case "card":
                return LoadCard(args);
            case "adv":
                return LoadAdventue(args);
            case "icon":
                return LoadIcon();
            case "banner":
                return LoadBanner(args);
            case "movie":
                return LoadMovie(args);
            case "world":
                return LoadWorld(args);
            case "voice":
                return LoadVoice(args);
            case "se":
                return LoadSe(args);
            case "bgm":
                return LoadBgm(args);
        }
        return false;
    }

	/// ------------------------------------------------ /
	/// @method Unload
	/// @brief  Addressableファイル解放
	/// @param[in] scene		シーン名
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	public static void Unload(string scene)
    {
        // Unknown or null names release nothing.
        switch(scene)
        {
            case "init":
                // Only marks the "scene" category. The actual release waits for a later UnloadExec
                // call from another unload.
                UnloadInit();
                break;
            case "scene":
                UnloadScene();
                break;
            case "card":
                UnloadCard();
                break;
            case "adv":
                UnloadAdventue();
                break;
            case "icon":
                UnloadIcon();
                break;
            case "banner":
                UnloadBanner();
                break;
            case "movie":
                UnloadMovie();
                break;
            case "world":
                UnloadWorld();
                break;
            case "voice":
                UnloadVoice();
                break;
            case "se":
                UnloadSe();
                break;
            case "bgm":
                UnloadBgm();
                break;
        }
    }

	/// ------------------------------------------------ /
	/// @method UnloadTargetName
	/// @brief  Addressableファイル解放
	/// @param[in] in_file		解放するファイル名
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	public static void UnloadTargetName(string in_file)
    {
        // Marks the one entry and releases it at once, passing true.
        UnloadFile(in_file);
        UnloadExec(true);
    }

	/// ------------------------------------------------ /
	/// @method Abort
	/// @brief  ダウンロードストップ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	public static void Abort()
    {
        // Both queues stop. The caller's delegates here are neither fired nor cleared, so they
        // remain for the next completion.
        AssetBundleDownload.Instance.Abort();
        AssetBundleLoad.Instance.Abort();
        // Forcing both modes to Wait makes IsDone true immediately.
        m_DownloadMode = Mode.Wait;
        m_LoadMode = Mode.Wait;
    }

	/// ------------------------------------------------ /
	/// @method UnloadAdventureAll
	/// @brief  AdventureDataの全解放
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	public static void UnloadAdventureAll()
    {
        // Same categories as UnloadAdventue, but released with true where UnloadAdventue passes
        // false.
        UnloadCategory("adv");
        UnloadCategory("bgm");
        UnloadCategory("movie");
        UnloadExec(true);
    }

	/// ------------------------------------------------ /
	/// @method OnSingletonAwake
	/// @brief  Awake時に叩く
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	protected override void OnSingletonAwake()
    {
    }

	/// ------------------------------------------------ /
	/// @method OnSingletonDestroy
	/// @brief  Destroy時に叩く
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	protected override void OnSingletonDestroy()
    {
        // Static fields outlive the instance. Clearing them here means delegates registered before
        // destruction are never called afterwards.
        m_SuccessDelegate = null;
        m_FailureDelegate = null;
    }

	/// ------------------------------------------------ /
	/// @method LoadInit
	/// @brief  Initの読み込み
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool LoadInit()
    {
        // Each name expands to "Assets/Scenes/<name>.unity", e.g. "Home" becomes
        // "Assets/Scenes/Home.unity".
        List<string> scenes = new List<string>
        {
            "Adventure",
            "Awakening",
            "Battle",
            "Branch",
            "CardList",
            "Friend_main",
            "Gasha",
            "Home",
            "Map",
            "Menu",
            "Movie",
            "NormalGashaDirection",
            "Present",
            "Sell",
            "Setting",
            "Shop",
            "Slot",
            "Training",
            "TrainingProduction",
        };
        foreach(var scene in scenes)
        {
            // Each scene is routed on its own, so one batch can mix downloaded and locally loaded
            // scenes.
            LoadStorageOrDownloadFile("Assets/Scenes/" + scene + ".unity");
        }
        LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, false);
        // Returns true whether or not anything was queued or started.
        return true;
    }
	/// ------------------------------------------------ /
	/// @method UnloadInit
	/// @brief  Init読み込み解放
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool UnloadInit()
    {
        // Unlike the other unload helpers, no UnloadExec call follows.
        AssetBundleData.AddUnloadCategory("scene");
        return true;
    }
	/// ------------------------------------------------ /
	/// @method LoadScene
	/// @brief  Scene読み込み
	/// @param[in] in_args		読み込みパラメータ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool LoadScene(Dictionary<string, object> in_args)
    {
        // A null dictionary throws here, and Load passes null by default. A count other than one
        // is only logged; every entry is still processed.
        if(in_args.Count != 1)
        {
            Debug.LogError("LoadSceneの数がおかしい:" + in_args.Count);
        }
        foreach(var arg in in_args)
        {
            if(arg.Key == "scene")
            {
                // The value must be a string holding the full asset path, which is used unchanged.
                // A non-string value becomes null through as.
                var scene = arg.Value as string;
                string path = scene;
                Debug.Log(path);
                LoadStorageOrDownloadFile(path);
            }
            else
            {
                // Any other key is logged and skipped without queuing anything.
                Debug.LogError("keyがおかしい:" + arg.Key);
            }
        }
        LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, false);
        return true;
    }
	/// ------------------------------------------------ /
	/// @method UnloadScene
	/// @brief  Scene読み込み解放
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadScene()
    {
        UnloadCategory("scene");
        UnloadExec(true);
    }
	/// ------------------------------------------------ /
	/// @method LoadCard
	/// @brief  カード読み込み
	/// @param[in] in_args		読み込みパラメータ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool LoadCard(Dictionary<string, object> in_args)
    {
        foreach(var arg in in_args)
        {
            // The key must match exactly, and dictionary keys are unique, so one call queues at
            // most one card.
            if(arg.Key == "card")
            {
                var file_name = arg.Value as string;
                // Example: value "012" gives "Assets/Bundles/card/card012.png".
                string path = "Assets/Bundles/card/card" + file_name + ".png";
                Debug.Log(path);
                LoadStorageOrDownloadFile(path);
            }
        }
        LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, false);
        return true;
    }
	/// ------------------------------------------------ /
	/// @method UnloadCard
	/// @brief  カード読み込み解放
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadCard()
    {
        UnloadCategory("card");
        UnloadExec(true);
    }
	/// ------------------------------------------------ /
	/// @method LoadAdventue
	/// @brief  Adventue読み込み
	/// @param[in] in_args		読み込みパラメータ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool LoadAdventue(Dictionary<string, object> in_args)
    {
        foreach(var arg in in_args)
        {
            // Keys match by substring, checked in this order. "character_l" and "character_r" each
            // queue a character, while "movie_se" goes to the movie branch because that branch
            // comes first. Keys that match none of the words are ignored.
            if(0 <= arg.Key.IndexOf("character"))
            {
                var name = arg.Value as string;
                // Example: name "hero" gives "Assets/Bundles/adv/characters/advhero.pvr".
                LoadStorageOrDownloadFile("Assets/Bundles/adv/characters/adv" + name + ".pvr");
            }
            else if(0 <= arg.Key.IndexOf("background"))
            {
                var name = arg.Value as string;
                LoadStorageOrDownloadFile("Assets/Bundles/adv/backgrounds/" + name + ".png");
            }
            else if(0 <= arg.Key.IndexOf("bgm"))
            {
                var name = arg.Value as string;
                LoadStorageOrDownloadFile("Assets/Bundles/bgm/" + name + ".mp3");
            }
            else if(0 <= arg.Key.IndexOf("movie"))
            {
                var name = arg.Value as string;
                LoadStorageOrDownloadFile("Assets/Bundles/movies/" + name + ".bytes");
            }
            else if(0 <= arg.Key.IndexOf("effect"))
            {
                var name = arg.Value as string;
                // Here the name is a folder, and the fixed asset file inside it is what gets
                // queued.
                LoadStorageOrDownloadFile("Assets/Bundles/effect/" + name + "/AdventureEffectData.asset");
            }
            else if(0 <= arg.Key.IndexOf("se"))
            {
                // Checked last, so it only catches keys containing none of the earlier words. As a
                // substring it also matches keys such as "base".
                var name = arg.Value as string;
                LoadStorageOrDownloadFile("Assets/Bundles/se/" + name + ".wav");
            }
        }
        LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, false);
        return true;
    }

	/// ------------------------------------------------ /
	/// @method UnloadAdventue
	/// @brief  Adventue読み込み解放
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadAdventue()
    {
        UnloadCategory("adv");
        UnloadCategory("bgm");
        UnloadCategory("movie");
        // Passes false where every other unload helper in this class passes true.
        UnloadExec(false);
    }
	/// ------------------------------------------------ /
	/// @method LoadIcon
	/// @brief  Icon読み込み
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool LoadIcon()
    {
        // Takes no arguments and queues a single fixed prefab.
        LoadStorageOrDownloadFile("Assets/Bundles/icon/Icon Data/Icon.prefab");
        LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, false);
        return true;
    }
	/// ------------------------------------------------ /
	/// @method UnloadIcon
	/// @brief  Icon読み込み解放
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadIcon()
    {
        UnloadCategory("icon");
        UnloadExec(true);
    }
	/// ------------------------------------------------ /
	/// @method LoadBanner
	/// @brief  Banner読み込み
	/// @param[in] in_args		読み込みパラメータ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool LoadBanner(Dictionary<string, object> in_args)
    {
        // A null in_args throws at this foreach, as it does in the other argument-driven loaders.
        foreach(var arg in in_args)
        {
            // Substring matching lets one call queue several banners under keys like "banner1" and
            // "banner2".
            if(0 <= arg.Key.IndexOf("banner"))
            {
                var name = arg.Value as string;
                LoadStorageOrDownloadFile("Assets/Bundles/banner/" + name + ".png");
            }
        }
        LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, false);
        return true;
    }
	/// ------------------------------------------------ /
	/// @method UnloadBanner
	/// @brief  Banner読み込み解放
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadBanner()
    {
        UnloadCategory("banner");
        UnloadExec(true);
    }
	/// ------------------------------------------------ /
	/// @method LoadMovie
	/// @brief  Movie読み込み
	/// @param[in] in_args		読み込みパラメータ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool LoadMovie(Dictionary<string, object> in_args)
    {
        foreach(var arg in in_args)
        {
            // Any key containing "movie" queues a movie data file.
            if(0 <= arg.Key.IndexOf("movie"))
            {
                var name = arg.Value as string;
                LoadStorageOrDownloadFile("Assets/Bundles/movies/" + name + ".bytes");
            }
        }
        LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, false);
        return true;
    }
	/// ------------------------------------------------ /
	/// @method UnloadMovie
	/// @brief  Movie読み込み解放
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadMovie()
    {
        UnloadCategory("movie");
        UnloadExec(true);
    }
	/// ------------------------------------------------ /
	/// @method LoadWorld
	/// @brief  World読み込み
	/// @param[in] in_args		読み込みパラメータ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool LoadWorld(Dictionary<string, object> in_args)
    {
        foreach(var arg in in_args)
        {
            // Any key containing "world" queues an image under the world folder.
            if(0 <= arg.Key.IndexOf("world"))
            {
                var name = arg.Value as string;
                LoadStorageOrDownloadFile("Assets/Bundles/world/" + name + ".png");
            }
        }
        LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, false);
        return true;
    }
	/// ------------------------------------------------ /
	/// @method UnloadWorld
	/// @brief  World読み込み解放
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadWorld()
    {
        UnloadCategory("world");
        UnloadExec(true);
    }
	/// ------------------------------------------------ /
	/// @method LoadVoice
	/// @brief  Voice読み込み
	/// @param[in] in_args		読み込みパラメータ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool LoadVoice(Dictionary<string, object> in_args)
    {
        foreach(var arg in in_args)
        {
            // Any key containing "voice" queues a voice clip.
            if(0 <= arg.Key.IndexOf("voice"))
            {
                var name = arg.Value as string;
                LoadStorageOrDownloadFile("Assets/Bundles/voice/" + name + ".wav");
            }
        }
        LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, false);
        return true;
    }
	/// ------------------------------------------------ /
	/// @method UnloadVoice
	/// @brief  Voice読み込み解放
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadVoice()
    {
        UnloadCategory("voice");
        UnloadExec(true);
    }
	/// ------------------------------------------------ /
	/// @method LoadSe
	/// @brief  Se読み込み
	/// @param[in] in_args		読み込みパラメータ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool LoadSe(Dictionary<string, object> in_args)
    {
        foreach(var arg in in_args)
        {
            // Any key containing these two letters queues a sound, e.g. both "close_se" and
            // "base".
            if(0 <= arg.Key.IndexOf("se"))
            {
                var name = arg.Value as string;
                LoadStorageOrDownloadFile("Assets/Bundles/se/" + name + ".wav");
            }
        }
        LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, false);
        return true;
    }
	/// ------------------------------------------------ /
	/// @method UnloadSe
	/// @brief  Se読み込み解放
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadSe()
    {
        UnloadCategory("se");
        UnloadExec(true);
    }
	/// ------------------------------------------------ /
	/// @method LoadBgm
	/// @brief  Bgm読み込み
	/// @param[in] in_args		読み込みパラメータ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool LoadBgm(Dictionary<string, object> in_args)
    {
        foreach(var arg in in_args)
        {
            // Any key containing "bgm" queues a music file.
            if(0 <= arg.Key.IndexOf("bgm"))
            {
                var name = arg.Value as string;
                LoadStorageOrDownloadFile("Assets/Bundles/bgm/" + name + ".mp3");
            }
        }
        LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, false);
        return true;
    }
	/// ------------------------------------------------ /
	/// @method UnloadBgm
	/// @brief  Bgm読み込み解放
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadBgm()
    {
        UnloadCategory("bgm");
        UnloadExec(true);
    }

	/// ------------------------------------------------ /
	/// @method CallbackDownload
	/// @brief  ダウンロード結果
	/// @param[in] exception		通信エラー時にその情報
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void CallbackDownload(Exception exception)
    {
        Debug.Log("CallbackDownload:" + exception);

        // A null exception is the success signal.
        if (exception == null)
        {
            Debug.Log("download ok.");
            // ダウンロード完了.
            m_DownloadSuccess = true;
            // Both outcomes return the download phase to Wait.
            m_DownloadMode = Mode.Wait;
            _callEndDelegate(LoadType.Download, true);
        }
        else
        {
            Debug.Log("download ng.");
            m_DownloadMode = Mode.Wait;
            // On failure, m_DownloadSuccess keeps the false set at start, so IsSuccess reports
            // false.
            _callEndDelegate(LoadType.Download, false);
        }
    }
	/// ------------------------------------------------ /
	/// @method CallbackLoad
	/// @brief  読み込み結果
	/// @param[in] success		成功時に true
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void CallbackLoad(bool success)
    {
        Debug.Log("CallbackLoad:" + success);
        // The flag copies the result directly, so a failed load leaves it false.
        m_LoadSuccess = success;
        m_LoadMode = Mode.Wait;
        _callEndDelegate(LoadType.Load, success);
    }
	/// ------------------------------------------------ /
	/// @method _callEndDelegate
	/// @brief  終了デリゲートの発行
	/// @param[in] in_type		終了タイプ
	/// @param[in] in_success	処理成功か否か
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void _callEndDelegate(LoadType in_type, bool in_success)
    {
        // The other phase's completion only updates its own mode and flag, and the caller's
        // delegates stay waiting. Example: with load_type_ set to Download, CallbackLoad fires
        // nothing.
        if(in_type != load_type_)
        {
            return;
        }
        // Callbacks are cleared before firing, so each registered callback runs for only one
        // completion.
        Action success_delegate = m_SuccessDelegate;
        Action failure_delegate = m_FailureDelegate;
        m_SuccessDelegate = null;
        m_FailureDelegate = null;
        if(in_success)
        {
            if(success_delegate != null)
            {
                success_delegate();
            }
        }
        else
        {
            if(failure_delegate != null)
            {
                failure_delegate();
            }
        }
    }

	/// ------------------------------------------------ /
	/// @method LoadStorageOrDownload
	/// @brief  LoadダウンロードデータのAdd
	/// @param[in] data		ダウンロードデータ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	public static void LoadStorageOrDownload(DownloadData data)
    {
        Debug.Log("AddDownload.");
        // AddDownload decides the route. When it returns false, the entry goes to the local load
        // queue instead.
        if(AssetBundleDownload.Instance.AddDownload(data, true) == false)
        {
            Debug.Log("LoadStorageOrDownload:" + data.file);
            AssetBundleLoad.Instance.AddLoad(data);
        }
        else
        {
            // One downloaded entry is enough to move the whole batch's delegates onto the download
            // phase. Only the next Load call resets this.
            load_type_ = LoadType.Download;
        }
    }

	/// ------------------------------------------------ /
	/// @method LoadStorageOrDownloadFile
	/// @brief  Load/ダウンロードデータの指定
	/// @param[in] file		ファイル名
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void LoadStorageOrDownloadFile(string file)
    {
        Debug.Log("LoadStorageOrDownloadFile(" + file + ").");
        // Without download data nothing is queued, so a following start finds both queues empty.
        if (!ResourceLoader.NeedDownloadData)
            return;
        Debug.Log("LoadStorageOrDownload:" + ABD.GetDataFullPath(file));
        LoadStorageOrDownload(ABD.GetDataFullPath(file));
    }
	/// ------------------------------------------------ /
	/// @method LoadStorageOrDownloadFile
	/// @brief  Load/ダウンロードデータの指定
	/// @param[in] files		ファイル名リスト
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void LoadStorageOrDownloadFile(string[] files)
    {
        if (files == null)
            return;
        // A null array queues nothing; each name is resolved and routed separately.
        for (int i = 0; i < files.Length; i++)
            LoadStorageOrDownloadFile(files[i]);
    }
	/// ------------------------------------------------ /
	/// @method LoadStorageOrDownloadDirectory
	/// @brief  Load/ダウンロードデータの取得
	/// @param[in] path		ディレクトリ名
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void LoadStorageOrDownloadDirectory(string path)
    {
        if (!ResourceLoader.NeedDownloadData)
            return;
        // Each entry in the directory is routed on its own, so one directory can split across both
        // queues.
        foreach (DownloadData data in ABD.DirectoryDictionary[path])
            LoadStorageOrDownload(data);
    }
	/// ------------------------------------------------ /
	/// @method LoadStorageOrDownloadDirectory
	/// @brief  Load/ダウンロードデータの一括取得
	/// @param[in] paths		ディレクトリ名リスト
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void LoadStorageOrDownloadDirectory(string[] paths)
    {
        if (paths == null)
            return;
        for (int i = 0; i < paths.Length; i++)
            LoadStorageOrDownloadDirectory(paths[i]);
    }
	/// ------------------------------------------------ /
	/// @method LoadStorageOrDownloadCategory
	/// @brief  カテゴリで指定したAssetBundleの一括取得
	/// @param[in] category		カテゴリ名
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void LoadStorageOrDownloadCategory(string category)
    {
        if (!ResourceLoader.NeedDownloadData)
            return;
        // Category entries are routed one by one, just like directory entries.
        foreach (DownloadData data in ABD.CategoryDictionary[category])
            LoadStorageOrDownload(data);
    }
	/// ------------------------------------------------ /
	/// @method LoadStorageOrDownloadCategory
	/// @brief  カテゴリで指定したAssetBundleの一括取得
	/// @param[in] categories			カテゴリ名リスト
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void LoadStorageOrDownloadCategory(string[] categories)
    {
        if (categories == null)
            return;
        for (int i = 0; i < categories.Length; i++)
            LoadStorageOrDownloadCategory(categories[i]);
    }
	/// ------------------------------------------------ /
	/// @method LoadStorageOrDownloadTag
	/// @brief  タグで指定したAssetBundleの一括取得
	/// @param[in] tag		タグ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void LoadStorageOrDownloadTag(string tag)
    {
        if (!ResourceLoader.NeedDownloadData)
            return;
        // Every entry under the tag is routed individually.
        foreach (DownloadData data in ABD.TagDictionary[tag])
            LoadStorageOrDownload(data);
    }
	/// ------------------------------------------------ /
	/// @method LoadStorageOrDownloadCategoryTag
	/// @brief  カテゴリ、タグで指定したAssetBundleの一括取得
	/// @param[in] category		カテゴリ名
	/// @param[in] tag		タグ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void LoadStorageOrDownloadCategoryTag(string category, string tag)
    {
        if (!ResourceLoader.NeedDownloadData)
            return;
        foreach (DownloadData data in ABD.TagDictionary[tag])
        {
            // Exact, case-sensitive category match. Other entries under the tag are skipped.
            if (string.Compare(data.category, category) != 0)
                continue;
            LoadStorageOrDownload(data);
        }
    }

	/// ------------------------------------------------ /
	/// @method LoadStorageOrDownloadStart
	/// @brief  読み込みとダウンロードの開始
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	public static bool LoadStorageOrDownloadStart()
    {
        // Starts both queues with the manager's own callbacks, for callers that queued entries
        // through the public LoadStorageOrDownload.
        return LoadStorageOrDownloadStart(CallbackDownload, CallbackLoad, false);
    }
	/// ------------------------------------------------ /
	/// @method LoadStorageOrDownloadStart
	/// @brief  読み込みとダウンロードの開始
	/// @param[in] download		ダウンロード時のデリゲート
	/// @param[in] load		読み込み時のデリゲート
	/// @param[in] indicator		ダウンロード中のアイコン表示をするか
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool LoadStorageOrDownloadStart(Action<Exception> download, Action<bool> load, bool indicator)
    {
        return LoadStorageOrDownloadStart(download, load, indicator, false);
    }

	/// ------------------------------------------------ /
	/// @method LoadStorageOrDownloadStart
	/// @brief  読み込みとダウンロードの開始
	/// @param[in] download		ダウンロード時のデリゲート
	/// @param[in] load		読み込み時のデリゲート
	/// @param[in] indicator		ダウンロード中のアイコン表示をするか
	/// @param[in] single		デバッグ用で同時ダウンロードを1つにするか		※1つしか出来ない
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static bool LoadStorageOrDownloadStart(Action<Exception> download, Action<bool> load, bool indicator, bool single)
    {
        // ダウンロード開始.
        m_DownloadSuccess = false;
        // The download phase starts first. Its mode becomes Loading only when DownloadStart
        // reports that it started.
        if (AssetBundleDownload.Instance.DownloadStart(download, indicator, single))
        {
            m_DownloadMode = Mode.Loading;
        }

        // 読み込み開始.
        m_LoadSuccess = false;
        // With an empty load queue, LoadStart calls CallbackLoad(true) at once and returns false.
        // By this point m_LoadSuccess is already true and m_LoadMode is Wait, and if load_type_ is
        // Load the caller's delegates have already fired.
        if (AssetBundleLoad.Instance.LoadStart(load, indicator, single))
        {
            m_LoadMode = Mode.Loading;
        }

        // True when at least one phase is running.
        return m_DownloadMode == Mode.Loading || m_LoadMode == Mode.Loading;
    }

	/// ------------------------------------------------ /
	/// @method Unload
	/// @brief  ダウンロードデータ解放
	/// @param[in] data		ダウンロード情報
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void Unload(DownloadData data)
    {
        // Only marks the entry. Nothing is released until UnloadExec runs.
        AssetBundleData.AddUnload(data);
    }

	/// ------------------------------------------------ /
	/// @method UnloadFile
	/// @brief  単ファイル解放
	/// @param[in] file		ファイル名
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadFile(string file)
    {
        if (!ResourceLoader.NeedDownloadData)
            return;
        // Without download data, nothing is marked.
        Unload(ABD.GetDataFullPath(file));
    }

	/// ------------------------------------------------ /
	/// @method UnloadFile
	/// @brief  単ファイル解放
	/// @param[in] files		ファイル名リスト
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadFile(string[] files)
    {
        if (files == null)
            return;
        for (int i = 0; i < files.Length; i++)
            UnloadFile(files[i]);
    }

	/// ------------------------------------------------ /
	/// @method UnloadDirectory
	/// @brief  ディレクトリで指定したAssetBundle解放
	/// @param[in] path		ディレクトリ名
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadDirectory(string path)
    {
        if (!ResourceLoader.NeedDownloadData)
            return;
        // Marks every entry listed under the directory.
        foreach (DownloadData data in ABD.DirectoryDictionary[path])
            Unload(data);
    }

	/// ------------------------------------------------ /
	/// @method UnloadDirectory
	/// @brief  ディレクトリで指定したAssetBundleの一括解放
	/// @param[in] paths		ディレクトリ名リスト
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadDirectory(string[] paths)
    {
        if (paths == null)
            return;
        for (int i = 0; i < paths.Length; i++)
            UnloadDirectory(paths[i]);
    }

	/// ------------------------------------------------ /
	/// @method UnloadCategory
	/// @brief  カテゴリで指定したAssetBundleの解放
	/// @param[in] category		カテゴリ名
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadCategory(string category)
    {
        if (!ResourceLoader.NeedDownloadData)
            return;
        // Marks each entry of the category; the Unload helpers above call UnloadExec after this.
        foreach (DownloadData data in ABD.CategoryDictionary[category])
            Unload(data);
    }

	/// ------------------------------------------------ /
	/// @method UnloadCategory
	/// @brief  カテゴリで指定したAssetBundleの一括解放
	/// @param[in] categories			カテゴリ名リスト
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadCategory(string[] categories)
    {
        if (categories == null)
            return;
        for (int i = 0; i < categories.Length; i++)
            UnloadCategory(categories[i]);
    }

	/// ------------------------------------------------ /
	/// @method UnloadTag
	/// @brief  タグで指定したAssetBundleの解放
	/// @param[in] tag		タグ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadTag(string tag)
    {
        if (!ResourceLoader.NeedDownloadData)
            return;
        // Marks every entry under the tag.
        foreach (DownloadData data in ABD.TagDictionary[tag])
            Unload(data);
    }

	/// ------------------------------------------------ /
	/// @method UnloadCategoryTag
	/// @brief  カテゴリ、タグで指定したAssetBundleの解放
	/// @param[in] category		カテゴリ名
	/// @param[in] tag		タグ
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadCategoryTag(string category, string tag)
    {
        if (!ResourceLoader.NeedDownloadData)
            return;
        foreach (DownloadData data in ABD.TagDictionary[tag])
        {
            // Exact, case-sensitive category match, as in the load-side filter.
            if (string.Compare(data.category, category) != 0)
                continue;
            Unload(data);
        }
    }
	/// ------------------------------------------------ /
	/// @method UnloadExec
	/// @brief  解放の実行
	/// @param[in] in_unloadAllLoadedObjects		trueにすると、アンロード済みのAssetBundle
	/// 									によってロードされたすべてのオブジェクトは、
	/// 									メモリから削除される
	/// @date       2017/05/13
	/// ------------------------------------------------ /
	private static void UnloadExec(bool in_unloadAllLoadedObjects = true)
    {
        // Hands the release of everything marked so far to AssetBundleData. The mark made by
        // UnloadInit has no release call of its own and relies on a call here.
        AssetBundleData.UnloadExec(in_unloadAllLoadedObjects);
    }

}

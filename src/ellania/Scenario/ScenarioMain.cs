/*
 * Scene controller for the scenario menu, reached as a singleton by items, lists and PlayMaker
 * actions. It holds the shared menu state: the selected scenario type, the next list and its
 * title, the quest id to play and the drama queue. It turns changes into main FSM events such as
 * "slider", "Back", "End" and "ADV_END". Awake initializes the portal manager and the list pool
 * and subscribes to launcher, header and Android back input. Start subscribes to the adventure end
 * event, and OnDestroy undoes these subscriptions. _assetLoad builds the scenario type sprites.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Security.Cryptography;

using ellania.Adventure;
using ellania.Portal;


namespace ellania.Scenario
{
/// <summary>
/// シナリオデータの管理及び文字列でのドラマの再生補助クラス。
/// クリックチェンジを使用する場合はactModeで判定を行うため、
/// ドラマの再生時にactModeの設定を行うとactModelによるuiの表示切替等ができなくなる
/// アイテム操作はScenarioListが親
/// ドラマ再生はScenarioManagerが親
/// 保持データはシナリオデータとドラマリストデータ
/// ドラマデータはドラマ再生に必要なデータのみ
/// </summary>
public class ScenarioMain : SceneMain<ScenarioMain>
{
	/// <summary>
	/// スクロールさせるitem本体
	/// </summary>
	[SerializeField]
	private ScenarioItem master_object_; //アイテム本体

	[SerializeField]
	private ScenarioList scenario_list_;

	[SerializeField]
	private ScenarioLisnerer scenario_lisnerer_;

	/// <summary>
	/// ドラマを再生するクラス
	/// </summary>
	[SerializeField]
    private AdventureController adventure_main_;

	/// <summary>
	/// アイテムlist全体の始まりと終わりが人型にされるのを防ぐ為にマスクを掛ける
	/// </summary>
	[SerializeField]
	private GameObject item_mask_object_;

	/// <summary>
	/// 戻るボタンの当たり判定
	/// </summary>
	[SerializeField]
	private BoxCollider2D back_button_;

	/// <summary>
	/// Slide start x that ItemData.OnBack and ScenarioItemData.OnClick hand to the list before a
	/// new level slides in.
	/// </summary>
	[SerializeField]
	private float list_offst_position_x_ = 700f;

	[SerializeField]
	private Vector3 back_button_position_ = Vector3.zero;

	[SerializeField]
	private int scenario_type_max_ = 0;

	[SerializeField]
	private List<ScenarioType> scenario_type_list_ = new List<ScenarioType>(); // シナリオ種類リストのタイトルを格納

	/// <summary>
	/// 警告時に出して手前には表示しないときに使用
	/// </summary>
	[SerializeField]
	private PopupWindow popup_window_;

	/// <summary>
	/// 親の位置に渡して表示
	/// </summary>
	[SerializeField]
	private Transform warning_text_;

	[SerializeField]
	private AndroidBackKey android_back_key_;

	/// <summary>
	/// ヘッダー及びランチャークリック時にシーンが切り変わるまで操作を阻止する為のマスク
	/// </summary>
	[SerializeField]
	private GameObject hit_mask_;

	[SerializeField]
	private PointMoveAnimation back_button_move_;

	[SerializeField]
	private PointMoveAnimation title_move_;

	[SerializeField]
	private PlayMakerFSM main_fsm_;

	/// <summary>
	/// クエストのID
	/// </summary>
	private int quest_id_ = -1;

	// すべての親のListData
	private ListData scenario_root_ = new ListData();

	/// <summary>
	/// 再生するドラマリスト
	/// </summary>
	private Queue drama_data_queue_ = new Queue();

	/// <summary>
	/// 話数での遷移でListDataを引数で渡しているので参照していない
	/// </summary>
	private List<int> drama_id_list_ = new List<int>();

	// リストのタイトルを保持
	private string next_title_name_;

	// 章で前と現在のジャンルを保持
	private int select_scenario_type_;

	//FSM追加
	private List<ItemData> child_list_ = new List<ItemData>();

	/// <summary>
	/// Bundles added by _setAssetSprite; its loop reads entry i, so positions line up only when the
	/// list starts empty.
	/// </summary>
	private List<AssetBundle> asset_bundle_list_ = new List<AssetBundle>();

	/// <summary>
	/// Path prefix for the type textures: for index 0 the full path is
	/// Assets/Bundles/scenario/scenario_scenario_type_0.png.
	/// </summary>
	private string base_url_ = "Assets/Bundles/scenario/";

	private tk2dSpriteCollectionData collection_data_;

	/// <summary>
	/// Set by the launcher or header handler just before "End" is sent; empty until then.
	/// </summary>
	private string next_scene_name_ = string.Empty;

	#region properties

	public PlayMakerFSM main_fsm
	{
		get { return main_fsm_; }
	}

	public ScenarioList scenario_list
	{
		get { return scenario_list_; }
	}

	/// <summary>
	/// チャプターまたは作品のリストを生成するまでの歯抜けを格納したリスト。
	/// </summary>
	public List<ItemData> child_list
	{
		get { return child_list_; }
		set { child_list_ = value; }
	}

	public ScenarioLisnerer scenario_lisnerer
	{
		get { return scenario_lisnerer_; }
	}

	public ListData scenario_root
	{
		get { return scenario_root_;}
		set { scenario_root_ = value;}
	}

	public AdventureController adventure_main
	{
		get { return adventure_main_; }
	}

	/// <summary>
	/// ドラマリストを渡して話数再生する為に使用
	/// </summary>
	public List<int> drama_id_list
	{
		get { return drama_id_list_; }
		set { drama_id_list_ = value; }
	}

	/// <summary>
	/// ドラマリストを格納するキューを取得するためのプロパティ
	/// </summary>
	public Queue drama_data_queue
	{
		get { return drama_data_queue_; }
	}

	/// <summary>
	/// リストの名前を保持して渡す
	/// </summary>
	public string next_title_name
	{
		get { return next_title_name_;}
		set {next_title_name_ = value ;}
	}

	/// <summary>
	/// アイテムリストに屈折をつけるオブジェクトを取得
	/// </summary>
	public GameObject item_mask_object
	{
		get { return item_mask_object_;}
	}

	public BoxCollider2D back_button
	{
		get { return back_button_;}
	}

	public float list_offst_position_x
	{
		get { return list_offst_position_x_;}
	}

	public Vector3 back_button_position
	{
		get { return back_button_position_;}
	}

	public int quest_id
	{
		get { return quest_id_; }
		set { quest_id_ = value; }
	}

	/// <summary>
	/// 章リストの最大数を取得
	/// </summary>
	public int scenario_type_max
	{
		get
		{
			return scenario_type_max_;
		}
	}

	public int select_scenario_type
	{
		get
		{
			return select_scenario_type_;
		}
		set
		{
			select_scenario_type_ = value;
		}
	}

	/// <summary>
	/// ScenarioTypeのデータリストを返すゲットプロパティ
	/// </summary>
	public List<ScenarioType> scenario_type_list
	{
		get
		{
			return scenario_type_list_;
		}
		set
		{
			scenario_type_list_ = value;
		}
	}

	/// <summary>
	/// 警告などの表示に使用するポップアップウインドォを取得
	/// </summary>
	public PopupWindow popup_window
	{
		get { return popup_window_;}
	}

	/// <summary>
	/// オーダー側での警告内容をウインドウに表示させる際使用
	/// </summary>
	public Transform warning_text
	{
		get { return warning_text_;}
	}

	/// <summary>
	/// 画像ファイルの取得先を取得するプロパティ。
	/// </summary>
	public tk2dSpriteCollectionData collection_data
	{
		get
		{
			return collection_data_;
		}
	}

	public AndroidBackKey android_back_key
	{
		get { return android_back_key_; }
		set { android_back_key_ = value; }
	}

	public PointMoveAnimation back_button_move
	{
		get
		{
			return back_button_move_;
		}
	}

	public PointMoveAnimation title_move
	{
		get
		{
			return title_move_;
		}
	}

	public string next_scene_name
	{
		get
		{
			return next_scene_name_ ;
		}
	}
	#endregion

	#region noreference function

	/// <summary>
	/// 次に表示するアイテムリストを保持してスライド処理を開始する
	/// child_list	: 表示するアイテムのリスト
	/// </summary>
	public void createChildList(List<ItemData> child_list)
	{
		// Only stores the list and signals the main FSM; nothing is built here, and the list stays
		// readable through child_list.
		child_list_ = child_list;
		main_fsm.SendEvent ("slider");
	}

	#endregion

	#region menu function

	/// <summary>
	/// 戻るボタンのイベントリスナーのダミー関数
	/// </summary>
	public void _backMenu()
	{
		// Subscribed to the back event while the top-level type list is shown.
		Singleton<ScenarioMain>.instance.main_fsm.SendEvent ("Back");
	}

	/// <summary>
	/// androidの戻るボタン押した時の処理
	/// </summary>
	public void back()
	{
		playSe( "cancel" );
		// Runs whatever handlers match the current depth, for example one ItemData.OnBack a level
		// down or _backMenu at the type list.
		scenario_lisnerer.backBotton();
	}

	public void launcherEnd()
	{
		// Blocks input with the mask and detaches the back key, launcher and header handlers, so
		// no other input is acted on while leaving.
		hit_mask_.SetActive(true);

		android_back_key_.back -= back;
		android_back_key_.enabled = false;

		GameSystem.portal_manager._launcher_ctrl.EnablePanel(false);
		GameSystem.portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
		GameSystem.portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
	}

	#endregion


	#region life_cycle_method
	/// <summary>
	/// 本シーンのアイテムリストの生成を行う
	/// </summary>
	void Awake()
	{
		//ポータルマネージャーを初期化
		PortalManager l_portal_manager = GameSystem.portal_manager;
		// The portal manager is initialized before handlers are added to its launcher and header
		// controllers.
		l_portal_manager.Init();

		// スクロール可能なリストビュー
		scenario_list_.initialize(master_object_);

		GameSystem.portal_manager._launcher_ctrl._push_event += _pushLauncherButton;
		GameSystem.portal_manager._header_ctrl._push_strongest_finals_event += _pushHeaderButton;

		// Back key presses go to back, which plays the cancel sound and raises the listener's back
		// event.
		android_back_key_.back += back;
	}

	/// <summary>
	/// Adventure end notifications become the "ADV_END" FSM event through _endAdventure.
	/// </summary>
	void Start()
	{
		//アドベンチャーメインのエンドイベント
		adventure_main_.adventure_lisnerer.adv_end += _endAdventure;
	}

	void OnDestroy()
	{
		PortalManager l_portal_manager = GameSystem.portal_manager;
        // Each controller is null-checked before unsubscribing. The launcher panel is turned back
        // on, since launcherEnd and ScenarioItem.onClick turn it off.
        if ( l_portal_manager._launcher_ctrl != null )
        {
            l_portal_manager._launcher_ctrl._push_event -= _pushLauncherButton;
            l_portal_manager._launcher_ctrl.EnablePanel(true);
        }

        if (l_portal_manager._header_ctrl != null)
        {
            l_portal_manager._header_ctrl._push_strongest_finals_event -= _pushHeaderButton;
        }

		if (android_back_key_ != null)
			android_back_key_.back -= back;

		// Removes the handler Start added, so the adventure controller no longer calls into this
		// destroyed object.
		adventure_main_.adventure_lisnerer.adv_end -= _endAdventure;
	}

	#endregion

	#region lisnerer method
	//-------------------------------ヘッダー、ランチャークリックで遷移させる---------------------------------
	private void _pushLauncherButton( string in_scene_name )
	{
		// Launcher presses pass their scene name straight to the shared handler.
		_pushHeaderAndLauncherEvent ( in_scene_name );
	}

	private void _pushHeaderButton()
	{
		// Header presses use the scene name carried by the header's strongest-finals object.
		_pushHeaderAndLauncherEvent ( GameSystem.portal_manager._header_ctrl._strongest_finals.strongest_finals_scene_name );
	}

	private void _pushHeaderAndLauncherEvent( string in_scene_name )
	{
		// Presses during a fade are dropped without sound or state change.
		if ( GameSystem.instance.fade.is_fadeing )
			return;

		playSe( "select" );
		next_scene_name_ = in_scene_name;
		// The scene name is stored before "End" is sent, so whatever handles the event can read it
		// through next_scene_name.
		main_fsm_.SendEvent( "End" );
	}
	//--------------------------------------------------------------------------------------------------------

	/// <summary>
	/// ドラマ終了処理関数
	/// </summary>
	private void _endAdventure()
	{
		// Raised each time the adventure controller reports that a drama has ended.
		main_fsm.SendEvent("ADV_END");
	}

	/// <summary>
	/// 章スプライトが生成される前に次の画面のシナリオファイルのパスを文字列格納しているListを参照して
	/// リソースツールの情報を取得しロード及びスプライトを生成
	/// </summary>
	public void setSectionSpriteCollection()
	{
		StartCoroutine( _assetLoad() );
	}

	/// <summary>
	/// 章スプライトが生成される前に次の画面のシナリオファイルのパスを文字列格納しているListを参照して
	/// リソースツールの情報を取得しロード及びスプライトを生成
	/// </summary>
	private IEnumerator _assetLoad()
	{
		// One entry per scenario type, each name mapped to itself; three types give
		// scenario_scenario_type_0 to scenario_scenario_type_2.
		Dictionary<string, object> l_args = new Dictionary<string, object>();
		for ( int i = 0; i < scenario_type_list_.Count; i++ )
		{
			string l_sprite_name = "scenario_scenario_type_" + i;
			l_args.Add( l_sprite_name, l_sprite_name );
		}

		AssetBundleManager.Load ( "scenario", l_args, null, null ); 
		// The do-while yields at least one frame before checking IsLoad, then keeps waiting until
		// loading ends.
		do
		{
			yield return 0;
		}while( AssetBundleLoad.Instance.IsLoad );

		_setAssetSprite();

		yield return 0;
	}

	private void _setAssetSprite()
	{
		for ( int i = 0; i < scenario_type_list_.Count; i++ )
		{
			// Textures are loaded synchronously one per type, after the bundle load above has
			// finished.
			string l_url = base_url_ + "scenario_scenario_type_" + i + ".png";
			asset_bundle_list_.Add (AssetManager.LoadSync( l_url ) );
			
			Texture2D re = asset_bundle_list_[i].mainAsset as Texture2D;
			// Each texture becomes a sprite collection covering the whole image with its pivot at
			// the centre, for example (100, 50) for a 200 by 100 texture. collection_data_ is
			// overwritten on each pass, so it ends with the last type's collection.
			collection_data_ = tk2dRuntime.SpriteCollectionGenerator.CreateFromTexture(
				re, tk2dSpriteCollectionSize.PixelsPerMeter(1), 
				new Rect(0, 0, re.width , re.height),
				new Vector2(re.width * 0.5f , re.height * 0.5f));
		}
	}

	#endregion


	/// <summary>
	/// Inspector-edited pair of a type value and its title; the count of scenario_type_list_
	/// decides how many type sprites _assetLoad loads.
	/// </summary>
	[Serializable]
	public class ScenarioType
	{
		public int type_;
		public string title_;
	}
}
}

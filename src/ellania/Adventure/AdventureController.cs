/*
 * Scene-level controller for the adventure. It exposes the parts of the scene that commands and
 * states use, loads BGM, SE and effect data from asset bundles through one AssetProxy whose
 * callbacks remove themselves after one use, and turns player input into a message-advance signal.
 * getMessageAdvance also routes the Escape key to the backlog or to the Android back-key handler,
 * and switches the adventure buttons on or off depending on where the click lands.
 */
using UnityEngine;
using System.Collections;

namespace ellania.Adventure
{
	public class AdventureController : MonoBehaviour
	{
		/// <summary>
		/// Its active state name is checked in getMessageAdvance; clicks count only in the "main"
		/// state.
		/// </summary>
		[SerializeField]
		private PlayMakerFSM main_fsm_          = null;

		[SerializeField]
		private AdventureSystemMain adventure_system_main_  = null;

		[SerializeField]
		private Camera ui_camera_               = null;
	
		[SerializeField]
		private FadeQuad backlog_fade_           = null;

		[SerializeField]
		private AdventureBacklogObject back_log_object_  = null;

		private Queue drama_data_queue_         = new Queue();

		[SerializeField]
		private AssetProxy proxy_               = null;

		[SerializeField]
		private AdventureLisnerer adventure_lisnerer_ = null;

		[SerializeField]
		private AudioSupportData audio_support_data_ = null;

		/// <summary>
		/// When true, the camera clear settings are left unchanged.
		/// </summary>
		[SerializeField]
		private bool battle_adventure_          = false;
		
		/// <summary>
		/// Set by the back key during a movie and read and cleared by the movie command.
		/// </summary>
		private bool adventure_movie_skip_      = false;

		/// <summary>
		/// True while the backlog is shown; it changes how Escape is handled in getMessageAdvance.
		/// </summary>
		private bool is_back_log_state_         = false;
		
		#region プロパティ
		public AdventureSystemMain adventure_system_main
		{
			get { return adventure_system_main_; }
		}

		public PlayMakerFSM main_fsm
		{
			get { return main_fsm_; }
		}

		public FadeQuad backlog_fade
		{
			get { return backlog_fade_; }
		}

		public AdventureBacklogObject back_log_object
		{
			get { return back_log_object_; }
		}

		public Queue drama_data_queue
		{
			get { return drama_data_queue_; }
			set { drama_data_queue_ = value; }
		}

		public AdventureLisnerer adventure_lisnerer
		{
			get { return adventure_lisnerer_; }
			set { adventure_lisnerer_ = value; }
		}
		
		// アドベンチャー再生中に動画を飛ばすかどうか.
		public bool adventure_movie_skip
		{
			get { return adventure_movie_skip_; }
			set { adventure_movie_skip_ = value; }
		}

		// バトルアドベンチャーかどうか.
		public bool battle_adventure
		{
			get { return battle_adventure_; }
		}

		// ログ再生中のステートかどうか.
		public bool is_back_log_state
		{
			get { return is_back_log_state_; }
			set { is_back_log_state_ = value; }
		}
		#endregion プロパティ

		/// <summary>
		/// カメラをクリアするものを設定.(Color / Skiyboxなど).
		/// </summary>
		/// <param name="in_clear_flag"> 設定するもの.</param>
		public void setCameraClearFlags(CameraClearFlags in_clear_flag)
		{
			if(battle_adventure_) {
				return;
			}
			ui_camera_.clearFlags = in_clear_flag;
		}
		
		/// <summary>
		/// カメラの背景カラーを設定.
		/// </summary>
		/// <param name="in_color">背景カラー.</param>
		public void setCameraBackgroundColor(Color in_color)
		{
			if(battle_adventure_) {
				return;
			}
			ui_camera_.backgroundColor = in_color;
		}

		public void playBundleBgm(string in_file_name)
		{
			// The proxy is fetched again on each load, and the callback is added just before the
			// load request.
			proxy_ = GetComponent<AssetProxy>();
			proxy_.dlgt += _loadAsset;
			AssetManager.Load(in_file_name, proxy_);
		}

		public void playBundleSe(string in_file_name)
        {
            // The SE must be known to the download table and already present locally; otherwise an
            // error is logged and nothing plays.
            DownloadData downloadData = ABD.GetDataFullPath(in_file_name);

            if (downloadData == null)
            {
                Debug.LogError("***** 存在しないSEを再生しようとしました. *****");
                return;
            }

            if(downloadData.state != DownloadData.STATE.EXISTS && downloadData.state != DownloadData.STATE.LOADED)
            {
                Debug.LogError("***** ダウンロードされていないSEを再生しようとしました. *****");
                return;
            }

            proxy_ = GetComponent<AssetProxy>();
			proxy_.dlgt += _loadAssetSe;
			AssetManager.Load(in_file_name, proxy_);
		}

		public void _loadEffect(string in_file_name)
		{
			proxy_ = GetComponent<AssetProxy>();
			proxy_.dlgt += _loadAssetEffect;
			AssetManager.Load(in_file_name, proxy_);
		}

		public void _loadAsset(UnityEngine.Object in_object, AssetProxy in_proxy)
		{
			// The handler removes itself first so that later loads on the same proxy do not call
			// it again.
			in_proxy.dlgt -= _loadAsset;
			
			AudioClip ac = in_object as AudioClip;
            GameSystem.instance.audio_system.PlayBgm(ac);
		}

		public void _loadAssetSe(UnityEngine.Object in_object, AssetProxy in_proxy)
		{
			in_proxy.dlgt -= _loadAssetSe;
			
			AudioClip ac = in_object as AudioClip;
			GameSystem.instance.audio_system.PlaySe (ac);
		}

		public void _loadAssetEffect(UnityEngine.Object in_object, AssetProxy in_proxy)
		{
			in_proxy.dlgt -= _loadAssetEffect;

			AdventureEffectData aed = in_object as AdventureEffectData;
			// The loaded prefab is registered with the effect pool, and the asset's SE plays at
			// the same time.
			adventure_system_main_.effect_eield.effect_pool.AddEffectPrefab(aed.effect_);
			GameSystem.instance.audio_system.PlaySe (aed.se_);
		}

		/// <summary>
		/// Toggles every adventure button together with the Android back key.
		/// </summary>
		public void setButtonListEnable(bool in_enable)
		{
			foreach (tk2dUIItem button in adventure_system_main_.button_list) {
				button.enabled = in_enable;
			}

			adventure_system_main_.android_back_key.enabled = in_enable;
		}

		/// <summary>
		/// Toggles one button by its position in button_list; the back key is left unchanged.
		/// </summary>
		public void setButtonListEnable(int in_index,bool in_enable)
		{
			adventure_system_main_.button_list[in_index].enabled = in_enable;
		}

		/// <summary>
		/// Returns true only for a click in the "main" state that lands on no adventure button.
		/// Escape outside the backlog fires the back key's manual event and returns false. Inside
		/// the backlog, Escape clears the backlog state and the method goes on to check for a
		/// click.
		/// </summary>
		public bool getMessageAdvance()
		{
			if (Input.GetKeyDown (KeyCode.Escape)) {
				// バックログ機能呼び出し前とBacklog描画中で反応が分かれる.
				if (!is_back_log_state_) {
					adventure_system_main_.android_back_key.enabled = true;
					adventure_system_main_.android_back_key.manualEventStart ();
					return false;
				}
				// ログ中にAndroidのバックキー受付状態を解除.
				is_back_log_state_ = false;
			}

			if (!Input.GetMouseButtonDown (0)) {
				return false;
			}

			// アドベンチャーシーンのMainステート以外だった場合は抜ける.
			if (main_fsm_.ActiveStateName != "main") {
				return false;
			}

			// The pointer is converted with the UI camera, and 2D colliders are tested at that
			// point.
			Vector2 mouse_pos = ui_camera_.ScreenToWorldPoint(Input.mousePosition);
			Collider2D hit_collider = Physics2D.OverlapPoint(mouse_pos);
			
			// 正直rpcみたいな回避法はしたくないが・・・.
			foreach (tk2dUIItem item in adventure_system_main_.button_list) {
				// With no collider under the pointer, the loop stops at once and the click counts
				// as an advance.
				if (null == hit_collider) {
					break;
				}

				if (item.gameObject.Equals(hit_collider.gameObject)) {
					// A click on a button re-enables the buttons and does not advance the message.
					setButtonListEnable(true);
					return false;
				}
			}
			// An advancing click disables the buttons until something enables them again.
			setButtonListEnable(false);
			return true;
		}

		public void setAdventureMovieSkip()
		{
			// Registered as the back key handler while a movie command runs.
			adventure_movie_skip_ = true;
		}

		void Start () 
		{
			// Gives the global audio system this scene's support data when the component starts.
			GameSystem.instance.audio_system.support_data = audio_support_data_;
		}

	} // AdventureController

} // ellania.Adventure

// PlayMakerFSMテスト用
using UnityEngine;

namespace ellania.Boot {
public class BootMain : SceneMain<BootMain> {
	/// <summary>
	/// Receives "FINISHED" once a server is chosen, and "Input" when a free URL is to be typed.
	/// </summary>
	[SerializeField]	private PlayMakerFSM fsm_;				//	PlayMaker流れ制御・確認用FSMコンポーネント
	/// <summary>
	/// ServerSelectState sets this to true on enter when no path is stored, and back to false on
	/// exit, so the selection GUI is drawn only while that state is active.
	/// </summary>
	private bool on_gui_enables_ = false;				//	GUI描画フラグ(PlayMakerからセット)
	[SerializeField]	private GUIStyle server_name_style_;	//	サーバー表示用GUIスタイル
	/// <summary>
	/// Copied into server_path_ in Awake, so by default the product server is used without showing
	/// the menu.
	/// </summary>
	[SerializeField]	private string product_server_path_ = "localhost:8080";		// インスペクターで設定する実機サーバーのパス
	[SerializeField]	private string staging1_server_path_ = "localhost:8080";		// インスペクターで設定する実機ステージングサーバーのパス
	[SerializeField]	private string staging2_server_path_ = "localhost:8080";		// インスペクターで設定する実機ステージングサーバーのパス
	[SerializeField]	private string staging3_server_path_ = "localhost:8080";		// インスペクターで設定する実機ステージングサーバーのパス
	/// <summary>
	/// Overwritten by BootServerInputState with whatever the on-screen keyboard returns.
	/// </summary>
	private string free_server_url_ = "hogehoge";	//	フリーインプット

	/// <summary>
	/// ServerSelectState reads this: when it is non-empty, the selection GUI is skipped.
	/// </summary>
	private string server_path_ = string.Empty;
	public string server_path { get { return server_path_; } }
	public bool   on_gui_enables { set { on_gui_enables_ = value; } }

// フリーインプット
	public string free_server_url { get { return free_server_url_; } set { free_server_url_ = value; } }
// フリーインプットここまで

//-------------------------------------------------------------------------------
/*!
 * @brief	初期設定
 */
void Awake()
{
		server_path_ = product_server_path_;
		// Resets the staging flag on every boot; only the three staging buttons set it back to
		// true.
		NetworkContext.isStaging = false;
}

//-------------------------------------------------------------------------------
/*!
 * @brief	サーバー設定標準GUI
 */
void OnGUI()
{
		// OnGUI runs several times per frame, so this check keeps the menu hidden outside the
		// selection state.
		if(on_gui_enables_ == false) return;

		{
			// Every row is 80% of the screen wide from a 10% left margin and 5% of the screen
			// high, and row n starts at n × 5% of the height; on a 1000 px tall screen, s1 (row 4)
			// starts at y = 200.
			Rect l_string	= new Rect(Screen.width*0.1f, Screen.height*0.05f*0, Screen.width*0.8f, Screen.height*0.05f);	//	 文字サイズ
			Rect l1	= new Rect(Screen.width*0.1f, Screen.height*0.05f*1, Screen.width*0.8f, Screen.height*0.05f);	//	 ボタンSIZE
			Rect l2	= new Rect(Screen.width*0.1f, Screen.height*0.05f*2, Screen.width*0.8f, Screen.height*0.05f);	//	 文字サイズ

			Rect s1	= new Rect(Screen.width*0.1f, Screen.height*0.05f*4, Screen.width*0.8f, Screen.height*0.05f);	//	 ボタンSIZE
			Rect s2	= new Rect(Screen.width*0.1f, Screen.height*0.05f*5, Screen.width*0.8f, Screen.height*0.05f);	//	 文字サイズ

			Rect s3	= new Rect(Screen.width*0.1f, Screen.height*0.05f*7, Screen.width*0.8f, Screen.height*0.05f);	//	 ボタンSIZE
			Rect s4	= new Rect(Screen.width*0.1f, Screen.height*0.05f*8, Screen.width*0.8f, Screen.height*0.05f);	//	 文字サイズ

			Rect s5	= new Rect(Screen.width*0.1f, Screen.height*0.05f*10, Screen.width*0.8f, Screen.height*0.05f);	//	 ボタンSIZE
			Rect s6	= new Rect(Screen.width*0.1f, Screen.height*0.05f*11, Screen.width*0.8f, Screen.height*0.05f);	//	 文字サイズ

// フリーインプット
			Rect f1	= new Rect(Screen.width*0.1f, Screen.height*0.05f*13, Screen.width*0.8f, Screen.height*0.05f);	//	 ボタンSIZE
			Rect f2	= new Rect(Screen.width*0.1f, Screen.height*0.05f*14, Screen.width*0.8f, Screen.height*0.05f);	//	 文字サイズ
// フリーインプットここまで

			Rect r1	= new Rect(Screen.width*0.1f, Screen.height*0.05f*15, Screen.width*0.8f, Screen.height*0.05f);	//	 ボタンSIZE

			GUI.Label(l_string, "server select...", server_name_style_);
			// 実機
			if(GUI.Button(l1, "select product server.")) {
				// Both the root URL and the request URL point to the same path; the same pair of
				// calls is repeated for every server choice.
				ServerComm.SetRootURL(product_server_path_);
				ServerComm.SetURL(product_server_path_);

				// Sent only after the URLs are set, so the next state already sees the chosen
				// server.
				fsm_.SendEvent("FINISHED");
			}
			GUI.Label(l2, product_server_path_, server_name_style_);

			// ステージング1

			if(GUI.Button(s1, "select staging1 server.")) {
				ServerComm.SetRootURL(staging1_server_path_);
				ServerComm.SetURL(staging1_server_path_);
				// Unlike the product button, each staging choice marks the network context as
				// staging.
				NetworkContext.isStaging = true;

				fsm_.SendEvent("FINISHED");
			}
			GUI.Label(s2, staging1_server_path_, server_name_style_);

			// ステージング2

			if(GUI.Button(s3, "select staging2 server.")) {
				ServerComm.SetRootURL(staging2_server_path_);
				ServerComm.SetURL(staging2_server_path_);
				NetworkContext.isStaging = true;

				fsm_.SendEvent("FINISHED");
			}
			GUI.Label(s4, staging2_server_path_, server_name_style_);

			// ステージング3

			if(GUI.Button(s5, "select staging3 server.")) {
				ServerComm.SetRootURL(staging3_server_path_);
				ServerComm.SetURL(staging3_server_path_);
				NetworkContext.isStaging = true;

				fsm_.SendEvent("FINISHED");
			}
			GUI.Label(s6, staging3_server_path_, server_name_style_);

//	フリーインプット
			if (GUI.Button(f1, "input free server url.")) {
				// Only opens the keyboard input flow; the free URL is not applied until the button
				// below is pressed.
				fsm_.SendEvent("Input");
			}
			GUI.Label(f2, free_server_url_, server_name_style_);

			// Applies the free URL without touching NetworkContext.isStaging, so it keeps the
			// value set in Awake.
			if (GUI.Button(r1, "select free server.")) {
				ServerComm.SetRootURL(free_server_url_);
				ServerComm.SetURL(free_server_url_);

				fsm_.SendEvent("FINISHED");
			}
//	フリーインプットここまで
		}
	}
}

}

/*
 * Drives scene transitions: a caller requests a scene, the screen fades out, a coroutine run on
 * GameSystem loads the target through an intermediate "Empty" scene, and the screen fades back in.
 * Scenes that can be loaded from the build go straight in; others first have their asset bundle
 * fetched under the "scene" key, and a failed fetch is retried after the user answers an error
 * popup. The current, previous and next scene records each hold a name and an arbitrary parameter
 * object, which the new scene reads back through getParameter. Only one transition runs at a time,
 * tracked by coroutine_, and initialize must supply the fade before any transition is requested.
 */
using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// シーン管理クラス
/// </summary>
[Serializable]
public class SceneManager
{
	/// <summary>
	/// シーン情報
	/// </summary>
	[Serializable]
	public struct SceneInformation
	{
		public string name_;
		public object parameter_;
	}
	
	/// <summary>
	/// リクエストのレスポンス
	/// </summary>
	private enum LoadResponse
	{
		/// <summary>
		/// The values are numbered like HTTP status codes; None means no bundle request is pending,
		/// and _pushPopup resets to it so that _load issues the request again.
		/// </summary>
		None = -1,
		Connecting = 0,
		Success = 200,
		Error = 400
	}
	
	/// <summary>
	/// フェード
	/// </summary>
	private FadeQuad					fade_;
	
	/// <summary>
	/// コルーチン
	/// </summary>
	private Coroutine					coroutine_;
	
	/// <summary>
	/// 現在実行中のシーン
	/// </summary>
	[SerializeField]
	private SceneInformation			current_scene_;
	
	/// <summary>
	/// 以前実行していたシーン
	/// </summary>
	[SerializeField]
	private SceneInformation			previous_scene_;
	
	/// <summary>
	/// 次のシーン
	/// </summary>
	[SerializeField]
	private SceneInformation			next_scene_;
	
	/// <summary>
	/// アセットバンドル
	/// </summary>
	private AssetBundle					asset_bundle_ = null;
	
	/// <summary>
	/// レスポンス
	/// </summary>
	private LoadResponse				load_response_ = LoadResponse.None;
	
	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="in_fade">Fade.</param>
	public void initialize(FadeQuad in_fade)
	{
		fade_ = in_fade;
		
		// Seeds the current record with the level already loaded, so that a later request for the
		// same name takes the reload path in _setScene and previous_scene_ has a name after the
		// first transition.
		current_scene_.name_ = Application.loadedLevelName;
	}
	
	/// <summary>
	/// Sets the scene.
	/// </summary>
	/// <param name="in_name">シーン名</param>
	/// <param name="in_parameter">シーンパラメータ</param>
	public bool setScene(string in_name, object in_parameter = null)
	{
		// A non-null coroutine_ means a transition is still running; it is cleared only at the end
		// of _setScene or _setScene2, so requests made in the meantime are dropped.
		if (coroutine_ != null)
		{
			return false;
		}
		
		fade_.Fadeout();
		// Captured before the coroutine overwrites current_scene_; setPreviousScene replays this
		// record.
		previous_scene_ = current_scene_;

		// Any name that cannot be loaded from the build is treated as a scene shipped in an asset
		// bundle and goes through _setScene2.
		if (Application.CanStreamedLevelBeLoaded(in_name))
		{
			coroutine_ = GameSystem.instance.StartCoroutine(_setScene(in_name, in_parameter));
		}
		else
		{
			coroutine_ = GameSystem.instance.StartCoroutine(_setScene2(in_name, in_parameter));
		}
		
		return false;
	}
	
	/// <summary>
	/// 次に実行するシーンをセットする
	/// </summary>
	/// <param name="in_name">シーン名</param>
	/// <param name="in_parameter">シーンパラメータ</param>
	public void setNextScene(string in_name, object in_parameter = null)
	{
		next_scene_.name_ = in_name;
		next_scene_.parameter_ = in_parameter;
		
		Debug.Log("set next scene : " + in_name);
	}
	
	/// <summary>
	/// 次に実行するシーンをクリア
	/// </summary>
	public void clearNextScene()
	{
		next_scene_.name_ = string.Empty;
		next_scene_.parameter_ = null;
	}
	
	/// <summary>
	/// 次に実行するシーンを実行する
	/// </summary>
	public void nextScene()
	{
		Debug.Log("next scene : " + next_scene_.name_);
		setScene(next_scene_.name_, next_scene_.parameter_);
		
		// After this, next_scene reports an empty name until setNextScene is called again.
		next_scene_.name_ = string.Empty;
		next_scene_.parameter_ = null;
	}
	
	/// <summary>
	/// 以前に実行していたシーンを実行する
	/// </summary>
	public void setPreviousScene()
	{
		setScene(previous_scene_.name_, previous_scene_.parameter_);
	}
	
	/// <summary>
	/// パラメータ取得
	/// </summary>
	/// <returns>シーンパラメータ</returns>
	public object getParameter()
	{
		return current_scene_.parameter_;
	}
	
	/// <summary>
	/// パラメータセット
	/// </summary>
	/// <param name="in_parameter">シーンパラメータ</param>
	public void setParamater(object in_parameter)
	{
		current_scene_.parameter_ = in_parameter;
	}
	
	/// <summary>
	/// パラメータクリア
	/// </summary>
	public void clearParamater()
	{
		current_scene_.parameter_ = null;
	}
	
	/// <summary>
	/// 次に実行しようとしているシーン情報
	/// </summary>
	/// <value>次に実行しようとしているシーン情報</value>
	public SceneInformation next_scene
	{
		get { return next_scene_; }
	}
	
	/// <summary>
	/// 現在実行しているシーン情報
	/// </summary>
	/// <value>現在実行しているシーン情報</value>
	public SceneInformation current_scene
	{
		get { return current_scene_; }
	}
	
	/// <summary>
	/// 以前に実行していたシーン
	/// </summary>
	/// <value>以前に実行していたシーン</value>
	public SceneInformation previous_scene
	{
		get { return previous_scene_; }
	}
	
	/// <summary>
	/// シーン変更のコルーチン
	/// </summary>
	/// <param name="in_name">シーン名</param>
	/// <param name="in_parameter">シーンパラメータ</param>
	private IEnumerator _setScene(string in_name, object in_parameter)
	{
		// Waits for the fade-out started in setScene, so the level swap happens behind a covered
		// screen.
		while (fade_.is_fadeing)
		{
			yield return false;
		}
		
		// Requesting the scene that is already current only replaces its parameter and reloads it,
		// without passing through "Empty" or releasing assets.
		if (current_scene_.name_.Equals(in_name))
		{
			current_scene_.parameter_ = in_parameter;
			Application.LoadLevel(in_name);
		}
		else
		{
			current_scene_.name_ = in_name;
			current_scene_.parameter_ = in_parameter;
			
			// Both branches run the same sequence; the licensed branch loads asynchronously and
			// yields each frame until done, and the other loads synchronously.
			if (Application.HasProLicense())
			{
				// Loading "Empty" first lets the old scene's objects go away, so that
				// _unloadSceneAsset and UnloadUnusedAssets can release them before the target
				// scene loads.
				AsyncOperation async = Application.LoadLevelAsync("Empty");

				while (!async.isDone)
				{
					yield return 0;
				}
				
				_unloadSceneAsset();
				Resources.UnloadUnusedAssets();
				
				async = Application.LoadLevelAsync(in_name);
				
				while (!async.isDone)
				{
					yield return 0;
				}
			}
			else
			{
				Application.LoadLevel("Empty");
				
				_unloadSceneAsset();
				Resources.UnloadUnusedAssets();
				
				Application.LoadLevel(in_name);
			}
		}
		
		fade_.Fadein();
		
		coroutine_ = null;
	}
	
	/// <summary>
	/// シーン変更のコルーチン
	/// </summary>
	/// <param name="in_name">シーン名</param>
	/// <param name="in_parameter">シーンパラメータ</param>
	private IEnumerator _setScene2(string in_name, object in_parameter)
	{
		while (fade_.is_fadeing)
		{
			yield return false;
		}
		
		// Set before loading, so the target scene can read its name and parameter as soon as it
		// starts.
		current_scene_.name_ = in_name;
		current_scene_.parameter_ = in_parameter;
		
		GameSystem.instance.loading.StartShortLoading();
		
		if (Application.HasProLicense())
		{
			//空の画面にする
			AsyncOperation async = Application.LoadLevelAsync("Empty");
			
			while (!async.isDone)
			{
				yield return 0;
			}
			
			//終了させる
			_unloadSceneAsset();
			Resources.UnloadUnusedAssets();
			
			//新規一貫したAssetBundleを読み込む
			Coroutine l_load = GameSystem.instance.StartCoroutine(_load(in_name));
			// _load finishes only once the bundle has been fetched and all of its assets loaded,
			// so the level load below can find the bundled scene.
			yield return l_load;
			
			
			//Sceneに遷移する
			async = Application.LoadLevelAsync(in_name);
			
			while (!async.isDone)
			{
				yield return 0;
			}
		}
		else
		{
			Application.LoadLevel("Empty");
			
			//終了させる
			_unloadSceneAsset();
			Resources.UnloadUnusedAssets();
			
			//新規一貫したAssetBundleを読み込む
			Coroutine l_load = GameSystem.instance.StartCoroutine(_load(in_name));
			yield return l_load;
			
			Application.LoadLevel(in_name);
		}
		
		GameSystem.instance.loading.EndLoading();
		
		fade_.Fadein();
		
		coroutine_ = null;
	}
	
	/// <summary>
	/// シーンアセットを解放する
	/// </summary>
	private void _unloadSceneAsset()
	{
		// No bundle is held after a transition to a build scene, so the unload steps are skipped.
		if (asset_bundle_ == null)
		{
			return;
		}
		
		// Passing true also destroys objects already loaded from the bundle; clearing the field
		// makes the next call a no-op.
		asset_bundle_.Unload(true);
		asset_bundle_ = null;
		
		AssetBundleManager.Unload("scene");
	}
	
	/// <summary>
	/// シーンのAssetBundleを読み込む
	/// </summary>
	/// <returns>AssetBundle</returns>
	private IEnumerator _load(string in_name)
	{
		System.Collections.Generic.Dictionary<string, object> l_args = new System.Collections.Generic.Dictionary<string, object>();
		
		// The bundle is requested by the scene's project path, so "Title" becomes
		// "Assets/Scenes/Title.unity"; the same string is used later to read the bundle from the
		// cache.
		string l_url = "Assets/Scenes/" + in_name + ".unity";
		l_args.Add("scene", l_url);
		
		Debug.Log("scene url:"+l_url);
		
		load_response_ = LoadResponse.None;
		// A state machine polled once per frame. None issues a request, Connecting waits for
		// _loadSuccess or _loadFailure, and Success reads the bundle. Error waits until the
		// popup's OK button resets the state to None, which issues the request again. The loop
		// exits only when a bundle has been read.
		while (true)
		{
			if (load_response_ == LoadResponse.None)
			{
				AssetBundleManager.Load("scene", l_args, _loadSuccess, _loadFailure);
			
				if (AssetBundleManager.IsDonload)
				{
					//ローディング表示開始
					GameSystem.instance.loading.StartDownLoading(1);
				}
				
				load_response_ = LoadResponse.Connecting;
			}
			
			if (load_response_ == LoadResponse.Success)
			{
				//成功なのでキャッシュから読み込み
				asset_bundle_ = AssetManager.LoadSync(l_url);
				if (asset_bundle_ != null)
				{
					// ローディング表示切り替え
					GameSystem.instance.loading.EndLoading();
					GameSystem.instance.loading.StartShortLoading();
					
					asset_bundle_.LoadAll();
					
					break;
				}
				
				// A reported success whose bundle cannot be read from the cache is handled like a
				// failed download: the popup is shown and the state moves to Error.
				_loadFailure();
			}
			yield return 0;
		}
		
		yield return false;
	}
	
	/// <summary>
	/// アセットバンドル受信成功
	/// </summary>
	private void _loadSuccess()
	{
		load_response_ = LoadResponse.Success;
	}
	
	/// <summary>
	/// アセットバンドル受信失敗
	/// </summary>
	private void _loadFailure()
	{
		load_response_ = LoadResponse.Error;

		var l_param = new System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<ellania.PopupWindow.ButtonType,tk2dButton.ButtonHandlerDelegate>>();
		l_param.Add(new System.Collections.Generic.KeyValuePair<ellania.PopupWindow.ButtonType, tk2dButton.ButtonHandlerDelegate>(ellania.PopupWindow.ButtonType.OK, _pushPopup));

		GameSystem.instance.popup_window.Open("シーンの読み込みに失敗しました。", l_param);
	}
	
	/// <summary>
	/// ポップアップ
	/// </summary>
	/// <param name="in_source">ボタン</param>
	private void _pushPopup(tk2dButton in_source)
	{
		// Back to None, so the next pass of the _load loop calls Load again after the pending
		// transfer is aborted.
		load_response_ = LoadResponse.None;
		
		AssetBundleManager.Abort();
	}
}

/*
 * Caches loaded assets by path and passes each load result to the proxies waiting for it. Load
 * finds or creates the shared AssetProxy.Info for a path, links the caller's proxy into that
 * Info's chain, then LoadAsync picks a route: a synchronous Resources load, or an asset bundle
 * that is ready now, queued for local load, or queued for download. Bundle callbacks reach
 * LoadComplete, which stores the object, or LoadError, which resets the type to None so a later
 * Load retries. Purge walks the bank and frees objects that no proxy references, or every object
 * when Release forces it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetManager
{
	/// <summary>
	/// Keyed by the exact path passed to Load; entries are never removed, and Purge only clears
	/// their obj and type.
	/// </summary>
	private static Dictionary<string, AssetProxy.Info> bank = new Dictionary<string, AssetProxy.Info>();

	/// <summary>
	/// Checked after each Load that did not finish at once; when it returns true, every cached
	/// asset with no proxy is purged.
	/// </summary>
	public static System.Func<bool> PurgePolicy { get; set; }

	/// <summary>
	/// (CheckAsset.CheckAssets内で使用)
	/// アセットバンド読み込みの際のチェック；チェック対象でないならば読み込まない
	/// </summary>
	public static AssetBundle LoadSync(string in_path)
	{
		// ret is set only when the bundle is already usable, so every other branch returns null.
		AssetBundle ret = null; 
		
		//アセットバンドル対象ならば
		if (ResourceLoader.IsAssetBundle(in_path))
		{
			//bundleのデータ取得＞この取得にはアセットバンドルリストを読む必要がある
			DownloadData data = ABD.GetDataFullPath(in_path); 
			
			//取得したアセットバンドル情報が存在する
			if (data != null)
			{
				//bundle読み込み可能
				if (data.IsReadyToUse) 
				{
					ret = ResourceLoader.LoadArchive(in_path); 
				}
				//bundle読み込み不可能
				//ローカルにバンドルファイルが存在する
				else if (data.Exists) 
				{
					//読み込み対象に追加し、すぐに読み込み開始（同期型）
					AssetBundleLoad.Instance.AddLoad(in_path); 
					// Queued with no callback, so this call does not return the archive.
					AssetBundleLoad.Instance.LoadStart(); 
				}
				else
				{
					Debug.LogError("まだ使用出来る状態になっていない(ダウンロード処理をしていない等) : " + in_path);
				}
			}
			else
			{
				Debug.LogError("ダウンロードデータを取得出来なかった : " + in_path);
			}
		}
		else
		{
			Debug.LogError("このpathはアセットバンドルとして登録されていない : " + in_path);
		}

		return ret; 
	}

	public static AssetProxy Load(string path, AssetProxy proxy)
	{
		return Load(path, proxy, false);
	}

	public static AssetProxy Load(string path, AssetProxy proxy, bool dialog)
	{
		return Load(path, proxy, false, false);
	}

	public static AssetProxy Load(string path, AssetProxy proxy, bool dialog, bool retry)
	{
		AssetProxy.Info info = null;
		// All callers of one path share this Info, so they reuse one cached object and one proxy
		// chain.
		if (!bank.TryGetValue(path, out info))
		{
			info = new AssetProxy.Info();
			bank.Add(path, info);
		}

		// Insert makes this proxy the head stored in info.proxy, so the immediate callback below
		// reaches the newest proxy.
		proxy.Insert(info);

		Debug.Log("LoadAsync.");
		// Returns at once when the type is already set, so a path that is loading or loaded is not
		// queued twice.
		LoadAsync(info, path, dialog, retry);

		// obj is set when the asset was cached earlier or loaded synchronously; null tells the
		// caller the result went through the delegate.
		if (info.obj != null)
		{
			if (info.proxy.dlgt != null)
			{
				info.proxy.dlgt(info.obj, info.proxy);
			}
			return null;
		}
		else
		{
			// Purge skips entries whose obj is null, so the entry still waiting here is untouched.
			if (PurgePolicy != null && PurgePolicy())
			{
				Purge();
			}
			return proxy;
		}
	}

	public static void Purge()
	{
		Purge(false);
	}

	public static void Release()
	{
		Purge(true);
	}

	private static void LoadComplete(string path)
	{
		Debug.Log("LoadComplete:" + path);

		// A null result leaves the Info unchanged, with its type still AssetBundle.
		UnityEngine.Object obj = ResourceLoader.Load(path);
		if (obj != null)
		{
			AssetProxy.Info info = null;
			if (bank.TryGetValue(path, out info))
			{
				info.obj = obj;
				if (info.proxy != null)
				{
					// Complete walks the chain from the head and calls each proxy's delegate.
					info.proxy.Complete(obj);
				}
			}

			AssetBundleData.Unload(path, false);
		}
	}

	private static void LoadError(string path)
	{
		Debug.Log("LoadError:" + path);

		AssetProxy.Info info = null;
		if (bank.TryGetValue(path, out info))
		{
			// Resetting to None lets the next Load for this path queue it again.
			info.type = AssetProxy.Type.None;
		}
	}

	private static void LoadAsync(AssetProxy.Info info, string path, bool dialog, bool retry)
	{
		// Only None proceeds; AssetBundle means queued or loaded, and Resource means already
		// loaded.
		if (info.type != AssetProxy.Type.None)
		{
			return;
		}

		if (ResourceLoader.IsAssetBundle(path))
		{
			DownloadData data = ABD.GetDataFullPath(path);
			if (data != null)
			{
				info.type = AssetProxy.Type.AssetBundle;
				Debug.Log("load...");
				// Shared by local load and download; it sends usable data to LoadComplete and
				// anything else to LoadError.
				System.Action<DownloadData> event_dlgt = _data =>
				{
					if (_data.IsReadyToUse)
					{
						LoadComplete(path);
					}
					else
					{
						LoadError(path);
					}
				};

				if (data.IsReadyToUse)
				{
					Debug.Log("IsReadyToUse...");
					LoadComplete(path);
				}
				else if (data.Exists)
				{
					Debug.Log("AddLoad...");
					AssetBundleLoad.Instance.AddLoad(path, event_dlgt);
					AssetBundleLoad.Instance.LoadStart();
				}
				else if (data.NeedDownload)
				{
					Debug.Log("AddDownload...");
					AssetBundleDownload.Instance.AddDownload(data, true, event_dlgt);
					// Any non-null exception resets the entry through LoadError; retry is passed
					// on to the downloader.
					AssetBundleDownload.Instance.DownloadStart(
					exception =>
					{
						if(exception != null)
						{
							bool is_storage = false;
							AssetBundleDownloadException abde = exception as AssetBundleDownloadException;
							if(abde != null && abde.errorCode == AssetBundleDownloadException.ERRORCODE.FILEIO)
							{
								is_storage = true;
							}
							
							if(dialog || is_storage)
							{
								LoadError(path);
							}
							else
							{
								LoadError(path);
							}
						}
						
					}, false, false, retry);
				}
				else
				{
					LoadError(path);
				}
			}

			// The type is set only when download data exists; it goes back to None through
			// LoadError when nothing could be queued, so a later Load can try again.
		}
		else
		{
			// Resources paths load synchronously; on null the type stays None, so a later Load
			// tries again.
			info.obj = ResourceLoader.Load(path);
			if (info.obj != null)
			{
				info.type = AssetProxy.Type.Resource;
			}
		}
	}

	private static void Purge(bool force)
	{
		// Only fields of each Info change, not the dictionary itself, so the enumeration stays
		// valid.
		foreach (var kv in bank)
		{
			Purge(kv, force);
		}
	}

	/// <summary>
	/// Frees an entry only if it holds an object and either force is set or no proxy is linked.
	/// Bundle objects are destroyed with DestroyImmediate and asset destruction allowed, Resources
	/// objects are unloaded, and the type returns to None so a later Load reloads.
	/// </summary>
	private static void Purge(KeyValuePair<string, AssetProxy.Info> kv, bool force = false)
	{
		if (kv.Value.obj != null)
		{
			if (force || kv.Value.proxy == null)
			{
				switch (kv.Value.type)
				{
					case AssetProxy.Type.AssetBundle:
						UnityEngine.Object.DestroyImmediate(kv.Value.obj, true);
						break;

					case AssetProxy.Type.Resource:
						Resources.UnloadAsset(kv.Value.obj);
						break;
				}

				kv.Value.obj = null;
				kv.Value.type = AssetProxy.Type.None;

				AssetBundleData.Unload(kv.Key, false);
			}
		}
	}
}

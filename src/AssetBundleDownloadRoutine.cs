/*
 * Downloads its list one entry at a time with WWW, saves each file under the local download
 * folder, and records its MD5 and revision in ABD. Update runs m_Proc every frame. DownloadStart
 * installs Init; Init starts the Download coroutine for the list head; the coroutine schedules
 * Success or Error. Success drops the head and continues or finishes. Finish empties the list and
 * clears the step, so IsDownload turns false while any exception is kept for the manager.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class AssetBundleDownloadRoutine : MonoBehaviour {
	private List<DownloadData> m_List = new List<DownloadData>();
	
	private Exception m_Exception = null;
	
	private Procedure m_Proc = new Procedure();
	
	private DownloadData m_CurrentDownloadData;
	
	private int m_RequestCount = 0;
	private int m_CompleteCount = 0;
	
	private bool m_RetryDownload = false;
	
	private WWW m_WWW;
	
	public Exception Exception {
		get {
			return m_Exception;
		}
	}
	
	/// <summary>
	/// Entries not yet saved, including the one being fetched.
	/// </summary>
	public int Rest {
		get {
			return m_List.Count;
		}
	}
	
	public float Progress {
		get {
			if( m_WWW == null ) {
				return 0.0f;
			}
			return m_WWW.progress;
		}
	}
	
	/// <summary>
	/// Refuses when the list is empty or a step is already set, so an active routine is never
	/// restarted.
	/// </summary>
	public bool DownloadStart( bool enableRetry ) {
		if( m_List.Count <= 0 ) {
			return false;
		}
		
		if( m_Proc.Func != null ) {
			return false;
		}
		
		m_RequestCount = m_List.Count;
		m_CompleteCount = 0;
		
		m_Proc.Func = Init;
		m_Exception = null;
		
		m_RetryDownload = enableRetry;
		
		return true;
	}
	
	public bool IsDownloadData {
		get {
			return (m_List.Count > 0);
		}
	}
	
	public bool IsDownload {
		get {
			return (m_Proc.Func != null);
		}
	}
	
	public int DownloadRequestCount {
		get {
			return m_RequestCount;
		}
	}
	
	public int DownloadCompleteCount {
		get {
			return m_CompleteCount;
		}
	}
	
	public void AddDownload( DownloadData data ) {
		if( data == null ) {
			return;
		}
		
		m_List.Add( data );
	}
	
	/// <summary>
	/// Stops the coroutine first so it cannot change state after the reset; the interrupted entry
	/// has CheckState called on it.
	/// </summary>
	public void Clear() {
		StopAllCoroutines();
		
		if( m_CurrentDownloadData != null ) {
			m_CurrentDownloadData.CheckState();
		}
		
		Dispose();
		
		m_Exception = null;
		m_List.Clear();
		m_RequestCount = 0;
		m_CompleteCount = 0;
		
		m_CurrentDownloadData = null;
		
		m_Proc.Func = null;
	}
	
	private void Update() {
		m_Proc.Execute();
	}
	
	private void OnDestroy() {
		Clear();
	}
	
	private void Dispose() {
		if( m_WWW != null ) {
			m_WWW.Dispose();
			m_WWW = null;
		}
	}
	
	private void Init() {
		Dispose();
		
		m_Exception = null;
		
		m_CurrentDownloadData = m_List[0];
		StartCoroutine( Download( m_CurrentDownloadData ) );
		
		m_Proc.Func = Wait;
	}

	private WWW GetWWW( string url ) {
		WWW www = new WWW( url );
		return www;
	}
	
	private void Wait() {
		
	}
	
	private IEnumerator Download( DownloadData data ) {
		string DownloadPath = "";

		try {
			if( !Directory.Exists( ABD.GetAssetDownloadPath() + data.path ) ) {
				Directory.CreateDirectory( ABD.GetAssetDownloadPath() + data.path );
			}
			Dispose();

			DownloadPath = ABD.PATCH_SERVER_URL + data.path + data.file + data.ext;
			// Every type except rawdata is requested and saved with an extra ".unity3d" suffix;
			// for example, file "ui" with ext "" becomes "ui.unity3d".
			if( String.Compare( data.type, ABD.FILE_TYPE_RAWDATA ) != 0 ) {
				DownloadPath += ".unity3d";
			}
			m_WWW = GetWWW( DownloadPath );
			data.state = DownloadData.STATE.DOWNLOADING;
		}
		catch( Exception e ) {
			data.state = DownloadData.STATE.DL_ERROR;
			m_Exception = e;
			
			m_Proc.FuncExec = Error;
		}
		
		if( m_Exception != null ) {
			yield break;
		}

		// Polls once per frame until the request finishes or reports an error.
		while ( m_WWW != null && !m_WWW.isDone && m_WWW.error == null ) {
			yield return null;
		}
		
		if( m_WWW != null && m_WWW.error == null ) {
			try {
				string FilePath = ABD.GetAssetDownloadPath() + data.path + data.file + data.ext;
				if( String.Compare( data.type, ABD.FILE_TYPE_RAWDATA ) != 0 ) {
					FilePath += ".unity3d";
				}
				using( FileStream fs = new FileStream( FilePath, FileMode.Create, FileAccess.ReadWrite ) ) {
					fs.Write( m_WWW.bytes, 0, m_WWW.bytes.Length );
				}
				data.state = DownloadData.STATE.EXISTS;
				WriteVersion( data );
			}
			catch( Exception e ) {
				data.state = DownloadData.STATE.DL_ERROR;
				m_Exception = e;
				
				m_Proc.FuncExec = Error;
			}
			
			if( m_Exception != null ) {
				yield break;
			}
			
			// Immediate entries are kept in memory and their callback fired. Raw files with ext
			// ".acf" or ".acb" are only saved and get no callback here. Either way the flag is
			// reset.
			if( data.immediate ) {
				if( String.Compare( data.type, ABD.FILE_TYPE_RAWDATA ) == 0 ) {
					if( String.Compare( data.ext, ".acf" ) != 0 &&
						String.Compare( data.ext, ".acb" ) != 0 ) {
						data.bytes = m_WWW.bytes;
						data.state = DownloadData.STATE.LOADED;
						if( data.dlgt != null ) {
							data.dlgt( data );
							data.dlgt = null;
						}
					}
				}
				else {
					data.asset = m_WWW.assetBundle;
					data.state = DownloadData.STATE.LOADED;
					if( data.dlgt != null ) {
						data.dlgt( data );
						data.dlgt = null;
					}
				}
				data.immediate = false;
			}
			
			m_Proc.FuncExec = Success;
		}
		else {
			data.state = DownloadData.STATE.DL_ERROR;
			m_Exception = new AssetBundleDownloadException( m_WWW.error, AssetBundleDownloadException.ERRORCODE.UNKNOWN);
			
			m_Proc.FuncExec = Error;
		}
	}
	
	private void WriteVersion( DownloadData data ) {
		ABD.FileMD5[data.id] = data.md5;
		ABD.FileRevision[data.id] = data.revision;
	}
	
	private void Success() {
		m_CompleteCount ++;
		m_CurrentDownloadData = null;
		m_List.RemoveAt( 0 );

		if (m_List.Count <= 0) {
			m_Proc.FuncExec = Finish;
		} else {
			m_Proc.FuncExec = Init;
		}
	}
	
	/// <summary>
	/// IO failures are never retried and finish with a FILEIO code. Other failures, HTTP errors
	/// included, rerun Init on the same head entry when retry is enabled; this code sets no attempt
	/// limit.
	/// </summary>
	private void Error() {
		m_CurrentDownloadData = null;
		
		if( m_Exception as IOException != null ) {
			m_Exception = new AssetBundleDownloadException( ((IOException)m_Exception).Message, AssetBundleDownloadException.ERRORCODE.FILEIO );
			
			m_Proc.FuncExec = Finish;
		}
		else {
			if( m_RetryDownload ) {
				m_Exception = null;
				
				m_Proc.Func = Init;
			}
			else {
				m_Proc.FuncExec = Finish;
			}
		}
	}
	
	/// <summary>
	/// m_Exception is left set so the manager's Update can report it.
	/// </summary>
	private void Finish() {
		Dispose();
		m_List.Clear();
		
		m_Proc.Func = null;
	}
}

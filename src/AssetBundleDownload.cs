/*
 * Queues catalogue entries for download, spreads them over up to four worker components on the
 * same GameObject, and reports the outcome once through callbacks. Callers queue entries with the
 * AddDownload family, then call DownloadStart to hand every unassigned entry to a routine. Update
 * polls the routines each frame. When all are idle, or as soon as one holds an exception,
 * EndProcess resets everything and rewrites the version file, and the stored callbacks receive the
 * exception or null.
 */
using UnityEngine;
using System.IO;
using System;
using System.Text;
using System.Collections.Generic;

public class AssetBundleDownload : MonoBehaviour {
	private const int DOWNLOAD_ROUTINE_NUM = 4;

	private static AssetBundleDownload m_Instance = null;
	
	private int m_RoutineIndex = 0;
	
	public static AssetBundleDownload Instance {
		get {
			return m_Instance;
		}
	}
	
	public bool IsDownloadData {
		get {
			return (m_List.Count > 0);
		}
	}
	
	public bool IsDownload {
		get {
			return m_Downloading;
		}
	}

	public int TotalCount {
		get {
			return m_List.Count;
		}
	}

	/// <summary>
	/// Entries queued minus entries still waiting in routine lists. For example, 10 queued with 3,
	/// 2, 0 and 1 left gives 4. A routine removes an entry only on success, so the file being
	/// fetched still counts as remaining.
	/// </summary>
	public int GetCurrentCount() {
		if( !IsDownloadData ) return 0;
		int remainCount = 0;
		for( int i = 0; i < m_Routine.Length; ++ i ) {
			if( m_Routine[i] == null ) {
				continue;
			}
			remainCount += m_Routine[i].Rest;
		}
		return m_List.Count - remainCount;
	}
	
	/// <summary>
	/// Sums each routine's current WWW progress, so the value can reach the number of created
	/// routines rather than 1, and finished files add nothing.
	/// </summary>
	public float GetProgress() {
		if( !IsDownloadData ) return 0.0f;
		float progress = 0.0f;
		for( int i = 0; i < m_Routine.Length; ++ i ) {
			if( m_Routine[i] == null ) {
				continue;
			}
			progress += m_Routine[i].Progress;
		}
		return progress;
	}
	private AssetBundleDownloadRoutine[] m_Routine = new AssetBundleDownloadRoutine[DOWNLOAD_ROUTINE_NUM];
	
	private bool m_Downloading = false;
	
	/// <summary>
	/// Holds every entry queued since the last EndProcess. m_Index counts those already handed to
	/// routines, so a later DownloadStart passes on only newer entries.
	/// </summary>
	private List<DownloadData> m_List = new List<DownloadData>();
	
	private Exception m_Exception = null;
	
	private int m_Index = 0;
	
	private bool m_Indicator = false;
	
	private Action<Exception> m_DownloadDelegate = null;
	
	/// <summary>
	/// The first instance to wake becomes the singleton; later ones leave it unchanged.
	/// </summary>
	private void Awake() {
		if( m_Instance != null ) {
			return;
		}
		m_Instance = this;
	}
	
	private void Start() {
		
	}
	
	/// <summary>
	/// Does nothing until AssetBundleData reports complete and a batch is running. result becomes
	/// true while any routine is busy. An exception from any routine ends the whole batch at once,
	/// even if others are still fetching.
	/// </summary>
	private void Update() {
		if( !AssetBundleData.Instance.IsComplete ) {
			return;
		}
		
		if( !m_Downloading ) {
			return;
		}
		
		bool result = false;
		
		for( int i = 0; i < m_Routine.Length; ++ i ) {
			if( m_Routine[i] == null ) {
				continue;
			}
			
			if( m_Routine[i].Exception != null ) {
				m_Exception = m_Routine[i].Exception;
				result = false;
				break;
			}

			if( !m_Routine[i].IsDownload ) {
				continue;
			}
			
			result = true;
		}
		
		if( !result ) {
			EndProcess();
			
			if( m_DownloadDelegate != null ) {
				// The delegate is cleared before it is invoked, so a callback that starts a new
				// batch can register its own delegate without it being wiped.
				Action<Exception> dlgt = m_DownloadDelegate;
				m_DownloadDelegate = null;
				dlgt( m_Exception );
			}
		}
		
	}

	public bool DownloadStart( Action<Exception> dlgt ) {
		return DownloadStart( dlgt, false );
	}
	public bool DownloadStart( Action<Exception> dlgt, bool indicator ) {
		return DownloadStart( dlgt, indicator, false );
	}
	public bool DownloadStart( Action<Exception> dlgt, bool indicator, bool single ) {
		return DownloadStart( dlgt, indicator, single, false );
	}
	
	/// <summary>
	/// Returns false when nothing is queued or every queued entry is already assigned. In single
	/// mode all entries go to routine 0. Otherwise they rotate, so six entries go to routines 0, 1,
	/// 2, 3, 0, 1, and the rotation resumes where it stopped until EndProcess resets it.
	/// </summary>
	public bool DownloadStart( Action<Exception> dlgt, bool indicator, bool single, bool enableRetry ) {
		if( m_List.Count <= 0 ||
			m_Index >= m_List.Count ) {
			return false;
		}
		
		m_Downloading = true;
		
		m_Exception = null;
		
		if( indicator &&
			!m_Indicator ) {
			m_Indicator = true;
		}
		
		while( m_Index < m_List.Count ) {
			DownloadData data = m_List[m_Index];
			m_Index ++;
			
			if( single ) {
				if( m_Routine[0] == null ) {
					m_Routine[0] = gameObject.AddComponent<AssetBundleDownloadRoutine>();
				}
				m_Routine[0].AddDownload( data );
			}
			else {
				m_RoutineIndex = m_RoutineIndex % DOWNLOAD_ROUTINE_NUM;
	
	
				if( m_Routine[m_RoutineIndex] == null ) {
					m_Routine[m_RoutineIndex] = gameObject.AddComponent<AssetBundleDownloadRoutine>();
				}
				
				m_Routine[m_RoutineIndex].AddDownload( data );
				
				m_RoutineIndex ++;
			}
		}
		
		// A routine that is already running refuses DownloadStart, but it still picks up entries
		// appended to its list, because it rereads the list after each success.
		for( int i = 0; i < m_Routine.Length; ++ i ) {
			if( m_Routine[i] == null ) {
				continue;
			}
			
			m_Routine[i].DownloadStart( enableRetry );
		}
		
		if( dlgt != null ) {
			// Callbacks are combined, so each caller that started part of the batch is invoked at
			// the end.
			m_DownloadDelegate += dlgt;
		}
		
		return true;
	}
	
	/// <summary>
	/// Ends like a normal finish, including the version file, but drops the callbacks so nobody is
	/// notified.
	/// </summary>
	public void Abort() {
		EndProcess();
		m_DownloadDelegate = null;
	}
	
	private void EndProcess() {
		m_Downloading = false;
		m_List.Clear();
		m_Index = 0;
		m_RoutineIndex = 0;
		
		if( m_Indicator ) {
			m_Indicator = false;
		}
		
		for( int i = 0; i < m_Routine.Length; ++ i ) {
			if( m_Routine[i] == null ) {
				continue;
			}
			
			m_Routine[i].Clear();
		}
		
		StringBuilder sb = new StringBuilder();
		// Each line is id:md5:revision. The file is rebuilt from the full maps and replaces the
		// previous one.
		foreach( string key in ABD.FileMD5.Keys ) {
			string line = key + ":" + ABD.FileMD5[key] + ":" + ABD.FileRevision[key];
			sb.AppendLine( line );
		}
		
		using( StreamWriter sw = new StreamWriter( ABD.GetAssetDownloadPath() + ABD.VERSION_TEXT_FILE ) ) {
			sw.Write( sb.ToString() );
			sw.Close();
		}
	}
	
	public bool AddDownload( DownloadData data ) {
		return AddDownload( data, false );
	}
	
	public bool AddDownload( DownloadData data, bool immediate ) {
		return AddDownload( data, immediate, null );
	}
    /// <summary>
    /// An entry that belongs to a pack is redirected to the pack entry. An entry that needs
    /// downloading has its immediate flag OR-ed in, its count raised for immediate requests and its
    /// callback chained, and it is queued only once. An entry already downloading gets only the
    /// flags and callback merged. Any other case returns false without calling dlgt.
    /// </summary>
    public bool AddDownload( DownloadData data, bool immediate, Action<DownloadData> dlgt ) {
		if( !ResourceLoader.NeedDownloadData ) {
			return false;
		}
		
		if( data == null ) {
			return false;
		}
		
		if( data.pack != null ) {
			return AddDownload( data.pack, immediate, dlgt );
		}
		
		if( data.state == DownloadData.STATE.UNKNOWN ) {
			data.CheckState();
		}

		if( data.NeedDownload ) {
			Debug.Log ("dl.");
			data.immediate = data.immediate || immediate;
			if( immediate ) {
				data.refcount ++;
			}
			// The routine invokes this callback only for entries marked immediate.
			data.dlgt += dlgt;

			if( !m_List.Contains( data ) ) {
				Debug.Log ("add list : " + data.file);
				m_List.Add( data );
			}
			return true;
		}
		else if( data.Downloading ) {
			data.immediate = data.immediate || immediate;
			if( immediate ) {
				data.refcount ++;
			}
			data.dlgt += dlgt;
			return true;
		}
		
		return false;
	}
	
	public void AddDownload( DownloadData[] data ) {
		AddDownload( data, false );
	}
	
	public void AddDownload( DownloadData[] data, bool immediate ) {
		if( !ResourceLoader.NeedDownloadData ) {
			return;
		}
		
		if( data == null ) {
			return;
		}
		
		for( int i = 0; i < data.Length; ++ i ) {
			AddDownload( data[i], immediate );
		}
	}
	
	public void AddDownload( List<DownloadData> data ) {
		AddDownload( data, false );
	}
	
	public void AddDownload( List<DownloadData> data, bool immediate ) {
		if( !ResourceLoader.NeedDownloadData ) {
			return;
		}
		
		if( data == null ) {
			return;
		}
		
		for( int i = 0; i < data.Count; ++ i ) {
			AddDownload( data[i], immediate );
		}
	}
	
	public bool AddDownload( string file ) {
		return AddDownload( file, false );
	}
	
	public bool AddDownload( string file, bool immediate ) {
		return AddDownload( file, immediate, null );
	}
    public bool AddDownload( string file, bool immediate, Action<DownloadData> dlgt ) {
		if( !ResourceLoader.NeedDownloadData ) {
			return false;
		}
		return AddDownload( ABD.GetDataFullPath( file ), immediate, dlgt );
	}
	
	public void AddDownload( string[] files ) {
		AddDownload( files, false );
	}
	
	public void AddDownload( string[] files, bool immediate ) {
		if( !ResourceLoader.NeedDownloadData ) {
			return;
		}
		
		if( files == null ) {
			return;
		}
		
		for( int i = 0; i < files.Length; ++ i ) {
			AddDownload( files[i], immediate );
		}
	}
	
	public void AddDownloadDirectory( string path ) {
		AddDownloadDirectory( path, false );
	}
	
	/// <summary>
	/// The dictionary indexer throws KeyNotFoundException for an unknown path; the category and tag
	/// overloads behave the same way.
	/// </summary>
	public void AddDownloadDirectory( string path, bool immediate ) {
		if( !ResourceLoader.NeedDownloadData ) {
			return;
		}
		
		AddDownload( ABD.DirectoryDictionary[path], immediate );
	}
	
	public void AddDownloadDirectory( string[] paths ) {
		AddDownloadDirectory( paths, false );
	}
	
	public void AddDownloadDirectory( string[] paths, bool immediate ) {
		if( !ResourceLoader.NeedDownloadData ) {
			return;
		}
		
		if( paths == null ) {
			return;
		}
		
		for( int i = 0; i < paths.Length; ++ i ) {
			AddDownloadDirectory( paths[i], immediate );
		}
	}
	
	public void AddDownloadCategory( string category ) {
		AddDownloadCategory( category, false );
	}
	
	public void AddDownloadCategory( string category, bool immediate ) {
		if( !ResourceLoader.NeedDownloadData ) {
			return;
		}
		
		AddDownload( ABD.CategoryDictionary[category], immediate );
	}
	
	public void AddDownloadCategory( string[] categories ) {
		AddDownloadCategory( categories, false );
	}
	
	public void AddDownloadCategory( string[] categories, bool immediate ) {
		if( !ResourceLoader.NeedDownloadData ) {
			return;
		}
		
		if( categories == null ) {
			return;
		}
		
		for( int i = 0; i < categories.Length; ++ i ) {
			AddDownloadCategory( categories[i], immediate );
		}
	}
	
	public void AddDownloadTag( string tag ) {
		AddDownloadTag( tag, false );
	}
	
	public void AddDownloadTag( string tag, bool immediate ) {
		if( !ResourceLoader.NeedDownloadData ) {
			return;
		}
		
		AddDownload( ABD.TagDictionary[tag], immediate );
	}
	
	public void AddDownloadCategoryTag( string category, string tag ) {
		AddDownloadCategoryTag( category, tag, false );
	}
	
	public void AddDownloadCategoryTag( string category, string tag, bool immediate ) {
		if( !ResourceLoader.NeedDownloadData ) {
			return;
		}

		// Keeps only the tag's entries whose category equals the given one.
		AddDownload( ABD.TagDictionary[tag].FindAll( t=>{ return string.Compare(t.category, category) == 0; } ), immediate );
	}
}

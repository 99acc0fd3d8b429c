/*
 * Static catalogue shared by the download code. It holds the server and file-name settings, a main
 * pack of download entries with its lookup tables, extra packs keyed by name, and per-entry MD5
 * and revision maps. Local save and read folders are derived from Application.platform, while the
 * server language and platform are fixed. The download routines build request URLs from
 * PATCH_SERVER_URL and save paths from GetAssetDownloadPath, then record each finished file in
 * FileMD5 and FileRevision.
 */
using System.Collections.Generic;
using UnityEngine;

public class ABD {
	public enum PHASE {
	NONE = 0,
		START,
		WAIT,
		SUCCESS,
		ERROR,
		FINISH,
	}
	
	public const string PATCH_SERVER_ID			= "<PATCH_SERVER_ID>";
	public const string PATCH_SERVER_PW			= "<PATCH_SERVER_PW>";
	public const string PATCH_SERVER_INDIVIDUAL	= "";
	
	public const string PATCH_SERVER_LANGUAGE_JAPANESE = "jp";
	public const string PATCH_SERVER_LANGUAGE_ENGLISH = "en";
	public const string PATCH_SERVER_PLATFORM_WINDOWS = "Windows";
	public const string PATCH_SERVER_PLATFORM_OSX = "OSX";
	public const string PATCH_SERVER_PLATFORM_ANDROID = "Android";
	public const string PATCH_SERVER_PLATFORM_IOS = "iOS";
	public const string PATCH_SERVER_PLATFORM_WEBPLAYER = "WebPlayer";
	
	/// <summary>
	/// Always returns the Japanese code, whatever the device settings.
	/// </summary>
	public static string PATCH_SERVER_LANGUAGE {
		get {
			return PATCH_SERVER_LANGUAGE_JAPANESE;
		}
	}
	/// <summary>
	/// Always returns the Android name, even in editor or iOS builds, so PATCH_SERVER_URL and the
	/// file names below point at Android data on every platform; ConvertPlatformName uses the
	/// running platform instead.
	/// </summary>
	public static string PATCH_SERVER_PLATFORM {
		get {
			return PATCH_SERVER_PLATFORM_ANDROID;
		}
	}
	
	public const string DOWNLOAD_TEXT_FILE_BASENAME = "DownloadAssetBundleFiles";
	/// <summary>
	/// Yields "DownloadAssetBundleFilesAndroid.txt" because the platform part is fixed.
	/// </summary>
	public static string DOWNLOAD_TEXT_FILE {
		get {
			return DOWNLOAD_TEXT_FILE_BASENAME + PATCH_SERVER_PLATFORM + ".txt";
		}
	}
	public static string GetDownloadTextDirPath() {
		return "Assets/Resources/";
	}
	
	public const string VERSION_TEXT_FILE = "VersionAssetBundleFiles.txt";
	
	public const string BUILDENV_TEXT_FILE_BASENAME = "BuildEnv";
	public static string BUILDENV_TEXT_FILE {
		get {
			return BUILDENV_TEXT_FILE_BASENAME + PATCH_SERVER_PLATFORM + ".txt";
		}
	}
	public const string BUILDENV_KEY_TARGET = "Target";
	public const string BUILDENV_KEY_UNITY_VERSION = "UnityVersion";
	public const string BUILDENV_KEY_BUILD_TIME = "Date";
	public const string BUILDENV_KEY_BUILD_VERSION = "BuildVersion";
	public const string BUILDENV_KEY_BUILD_REVISION = "Revision";
	public const string BUILDENV_KEY_BUILD_BRANCH = "Branch";
	
	
	private static int m_MajorVer = 0;
	private static int m_MinorVer = 0;
	private static int m_RevisionVer = 0;
	
	/// <summary>
	/// Argument 2 (language) and argument 3 (platform) come before argument 1 (data version). With
	/// clDataVer "5", the result is assetURL + "jp/Android/5/". No separator is inserted after
	/// assetURL, so it must already end with one.
	/// </summary>
	public static string PATCH_SERVER_URL {
		get {
			return string.Format( "{0}{2}/{3}/{1}/", NetworkContext.assetURL, NetworkContext.clDataVer, 
				PATCH_SERVER_LANGUAGE, PATCH_SERVER_PLATFORM );
		}
	}
	
	/// <summary>
	/// Main pack; Data and the four dictionary properties below read and replace its collections
	/// directly.
	/// </summary>
	private static PackData m_PackData = new PackData();
	public static PackData Pack {
		get {
			return m_PackData;
		}
	}
	
	private static Dictionary<string,PackData> m_PackDictionary = new Dictionary<string, PackData>();
	/// <summary>
	/// Both maps are keyed by entry id and written together by the download routine. The manager
	/// writes one line per FileMD5 key and looks up FileRevision with the same key, so every key in
	/// one map must also be in the other.
	/// </summary>
	private static Dictionary<string,string> m_FileMD5 = new Dictionary<string, string>();
	private static Dictionary<string,int> m_FileRevision = new Dictionary<string, int>();
	private static Dictionary<string,string> m_AssetBundleBuildEnv = new Dictionary<string, string>();
	
	
	/// <summary>
	/// Empties the main pack and every map but keeps the same instances, so references held
	/// elsewhere see the empty state.
	/// </summary>
	public static void Clear() {
		m_PackData.Clear();
		m_PackDictionary.Clear();
		m_FileMD5.Clear();
		m_FileRevision.Clear();
		m_AssetBundleBuildEnv.Clear();
	}
	
	public const string FILE_TYPE_ASSET		= "asset";
	public const string FILE_TYPE_RAWDATA	= "rawdata";
	public const string FILE_TYPE_SCENE		= "scene";
	public const string FILE_TYPE_PACK		= "pack";
	
	public static List<DownloadData> Data {
		get {
			return m_PackData.data_list;
		}
		
		set {
			m_PackData.data_list = value;
		}
	}
	
	public static int MajorVer {
		get {
			return m_MajorVer;
		}
		
		set {
			m_MajorVer = value;
		}
	}
	
	public static int MinorVer {
		get {
			return m_MinorVer;
		}
		
		set {
			m_MinorVer = value;
		}
	}
	
	public static int RevisionVer {
		get {
			return m_RevisionVer;
		}
		
		set {
			m_RevisionVer = value;
		}
	}
	
	public static Dictionary<string,DownloadData> DataDictionary {
		get {
			return m_PackData.data_dic;
		}
		
		set {
			m_PackData.data_dic = value;
		}
	}
	
	public static Dictionary<string,List<DownloadData>> DirectoryDictionary {
		get {
			return m_PackData.directory_dic;
		}
		
		set {
			m_PackData.directory_dic = value;
		}
	}
	
	public static Dictionary<string,List<DownloadData>> CategoryDictionary {
		get {
			return m_PackData.category_dic;
		}
		
		set {
			m_PackData.category_dic = value;
		}
	}
	
	public static Dictionary<string,List<DownloadData>> TagDictionary {
		get {
			return m_PackData.tag_dic;
		}
		
		set {
			m_PackData.tag_dic = value;
		}
	}
	
	public static Dictionary<string,PackData> PackDictionary {
		get {
			return m_PackDictionary;
		}
		
		set {
			m_PackDictionary = value;
		}
	}
	
	public static Dictionary<string,string> FileMD5 {
		get {
			return m_FileMD5;
		}
		
		set {
			m_FileMD5 = value;
		}
	}
	
	public static Dictionary<string,int> FileRevision {
		get {
			return m_FileRevision;
		}
		
		set {
			m_FileRevision = value;
		}
	}
	
	public static Dictionary<string,string> AssetBundleBuildEnv {
		get {
			return m_AssetBundleBuildEnv;
		}
	}
	
	/// <summary>
	/// Searches the main pack first, then each extra pack. The first table holding the path wins,
	/// so with duplicates across extra packs the result depends on dictionary enumeration order.
	/// Logs and returns null when nothing matches; AddDownload(string) turns that into false.
	/// </summary>
	public static DownloadData GetDataFullPath( string path ) {
		if( DataDictionary.ContainsKey( path ) ) {
			return DataDictionary[path];
		}
		
		foreach( PackData pd in PackDictionary.Values ) {
			if( !pd.data_dic.ContainsKey( path ) ) {
				
				continue;
			}
			
			return pd.data_dic[path];
		}
		
		UnityEngine.Debug.Log( "not found : " + path );
		return null;
	}
	
	
	/// <summary>
	/// In the editor, "/../AssetBundles/" places downloads in an AssetBundles folder beside Assets.
	/// Unlisted platforms get an empty string, so files land directly in the base path.
	/// </summary>
	private static string GetDownloadRelPath() {
		switch( Application.platform ) {
			case RuntimePlatform.OSXEditor :
			case RuntimePlatform.WindowsEditor :
				return "/../AssetBundles/";
			case RuntimePlatform.OSXWebPlayer :
			case RuntimePlatform.WindowsWebPlayer :
				return "/StreamingAssets/";
			case RuntimePlatform.OSXPlayer :
			case RuntimePlatform.WindowsPlayer :
				return "/StreamingAssets/";
			case RuntimePlatform.IPhonePlayer:
				//ダウンロードファイルの保存先
				return "/Library/Caches/";
			case RuntimePlatform.Android :
				return "/tmp/assets/";
			default :
				return string.Empty;
		}
	}
	
	/// <summary>
	/// Same folders as GetDownloadRelPath, so files are read from where they were saved.
	/// </summary>
	private static string GetDataReadRelPath() {
		switch( Application.platform ) {
			case RuntimePlatform.OSXEditor :
			case RuntimePlatform.WindowsEditor :
				return "/../AssetBundles/";
			case RuntimePlatform.OSXWebPlayer :
			case RuntimePlatform.WindowsWebPlayer :
				return "/StreamingAssets/";
			case RuntimePlatform.OSXPlayer :
			case RuntimePlatform.WindowsPlayer :
				return "/StreamingAssets/";
			case RuntimePlatform.IPhonePlayer:
				//ダウンロードファイルの保存先
				return "/Library/Caches/";
			case RuntimePlatform.Android :
				return "/tmp/assets/";
			default :
				return string.Empty;
		}
	}
	
	/// <summary>
	/// The editor uses the project's Assets folder as the base instead of persistentDataPath.
	/// </summary>
	private static string GetPersistentDataPath() {
		if( Application.platform == RuntimePlatform.OSXEditor ||
			Application.platform == RuntimePlatform.WindowsEditor ) {
			return Application.dataPath;
		}
		
		return Application.persistentDataPath;
	}
	
	public static string GetAssetDownloadPath() {
		return GetPersistentDataPath() + GetDownloadRelPath();
	}
	
	/// <summary>
	/// Only iOS climbs two levels and appends tmp; every other platform returns temporaryCachePath
	/// unchanged.
	/// </summary>
	public static string GetAssetDownloadTmpPath() {
		string tmppath = Application.temporaryCachePath;
		switch( Application.platform ) {
			case RuntimePlatform.OSXEditor :
			case RuntimePlatform.WindowsEditor :
				break;
			case RuntimePlatform.OSXWebPlayer :
			case RuntimePlatform.WindowsWebPlayer :
				break;
			case RuntimePlatform.OSXPlayer :
			case RuntimePlatform.WindowsPlayer :
				break;
			case RuntimePlatform.IPhonePlayer :
				tmppath += "/../../tmp/";
				break;
			case RuntimePlatform.Android :
				break;
		}
		return tmppath;
	}
	
	public static string GetFileLoadPath() {
		return GetPersistentDataPath() + GetDataReadRelPath();
	}
	
	public static string GetWWWDataPath() {
		return "file://" + GetFileLoadPath();
	}
	
	/// <summary>
	/// Replaces every {platform} token. Desktop, web player and editor platforms, macOS ones
	/// included, get "Win"; on Android, "ui/{platform}/menu" becomes "ui/Android/menu". Any other
	/// platform returns null instead of a path.
	/// </summary>
	public static string ConvertPlatformName( string path ) {
		switch( Application.platform ) {
			case RuntimePlatform.OSXEditor :
			case RuntimePlatform.OSXPlayer :
			case RuntimePlatform.WindowsPlayer :
			case RuntimePlatform.OSXWebPlayer :
			case RuntimePlatform.WindowsWebPlayer :
			case RuntimePlatform.WindowsEditor :
				return path.Replace( "{platform}", "Win" );
			case RuntimePlatform.IPhonePlayer :
				return path.Replace( "{platform}", PATCH_SERVER_PLATFORM_IOS );
			case RuntimePlatform.Android :
				return path.Replace( "{platform}", PATCH_SERVER_PLATFORM_ANDROID );
			default :
				return null;
		}
	}
}

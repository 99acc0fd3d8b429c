/*
 * Maps asset paths to a load source. Paths under Assets/Resources/ go to Resources.Load with the
 * prefix and extension stripped. All other paths go to asset bundles, because NeedDownloadData
 * always returns true. GetRawFilePath applies the same split to produce either a Resources name or
 * a bundle file location.
 */
using UnityEngine;
using System.Diagnostics;
using System.IO;
using Debug = UnityEngine.Debug;

public class ResourceLoader
{
    const string resourcePath_ = "Assets/Resources/";
	public static bool NeedDownloadData
	{ 
		get
		{ 
			return true;
		} 
	}
	
	//Arhiveか否か
	public static bool IsAssetBundle(string file)
	{
		// Any path that does not start with the Resources prefix counts as a bundle path.
		if (!file.StartsWith(resourcePath_) && NeedDownloadData)
		{
			return true;
		}
		return false;
	}
	
	public static UnityEngine.Object Load(string file)
	{
		 UnityEngine.Object obj;
	    if (file.StartsWith(resourcePath_))
	    {
	        string dir = System.IO.Path.GetDirectoryName(file);
            // Example: Assets/Resources/ui/icon.png gives dir Assets/Resources/ui, root ui, name
            // icon and the load path ui/icon; a file directly in Assets/Resources/ has a
            // 16-character dir, shorter than the 17-character prefix, so root is empty and only
            // the name is used.
            string root = (!string.IsNullOrEmpty(dir) && dir.Length > resourcePath_.Length) ? dir.Substring(resourcePath_.Length) : string.Empty;
	        string name = System.IO.Path.GetFileNameWithoutExtension(file);
	        string resourcesPath = (root.Length > 0)? (root + "/" + name) : name;
	        obj = Resources.Load(resourcesPath, typeof(UnityEngine.Object)); ;
	    }
	    else if (!NeedDownloadData)
	    {
	      obj = Resources.LoadAssetAtPath(file, typeof(UnityEngine.Object));
	    }
		else
		{
			obj = AssetBundleData.Load(file);
		}
		return obj;
	}
	
	public static AssetBundle LoadArchive(string file)
	{
		AssetBundle archive = null;
		if (NeedDownloadData)
		{
		    archive = AssetBundleData.LoadArchive(file);
		}
	    else
	    {
	    }
		return archive;
	}
	
	public static UnityEngine.Object Instantiate(string file)
	{
		UnityEngine.Object obj = Load(file);
		if (obj == null)
		{
			return null;
		}
		return UnityEngine.Object.Instantiate(obj);
	}
	
	public static string GetRawFilePath(string path)
	{
		string result = string.Empty;
	    if (path.StartsWith(resourcePath_))
	    {
	        string dir = System.IO.Path.GetDirectoryName(path);
            string root = (!string.IsNullOrEmpty(dir) && dir.Length > resourcePath_.Length) ? dir.Substring(resourcePath_.Length) : string.Empty;
	        string name = System.IO.Path.GetFileNameWithoutExtension(path);
	        result = (root.Length > 0)? (root + "/" + name) : name;
	    }
	    else if (!NeedDownloadData)
	    {
			result = UnityEngine.Application.dataPath + "/../" + path;
	    }
		else
		{
			// Bundle paths are appended to the base load path that ABD returns.
			result = ABD.GetFileLoadPath() + path;
		}
        return result;
	}
}

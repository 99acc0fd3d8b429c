using UnityEngine;
#if UNITY_ANDROID
#endif

public class BundleInfo
{
	public enum DateStyle
	{
		FULL,
		LONG,
		MEDIUM,
		SHORT
	}
	
#if UNITY_ANDROID
	
	static AndroidJavaObject sm_AndroidPlugin = null;
	static AndroidJavaObject AndroidPlugin
	{
		get
		{
			if( sm_AndroidPlugin == null )
			{
				AndroidJavaClass tBundleVersion = new AndroidJavaClass( "com.sega.sgn.dev.plugin.application.BundleVersion" );
				sm_AndroidPlugin = tBundleVersion.CallStatic<AndroidJavaObject>( "Instance" );
			}
			return sm_AndroidPlugin;
		}
	}

#endif
	public static string GetBuildVersion()
	{
#if UNITY_IPHONE
		return iPhonePlatform.BuildVersion ();
#elif UNITY_ANDROID
		return AndroidPlugin.Call<string>( "VersionName" );
#endif
	}
	
	public static string GetUUID()
	{
#if UNITY_IPHONE
		return iPhonePlatform.GetUUID();
#elif UNITY_ANDROID
		return AndroidPlugin.Call<string>( "getUUID" ).ToUpper();
#endif
	}
	
	public static string GetAnotherUUID()
	{
#if UNITY_IPHONE
		return iPhonePlatform.GetAnotherUUID();
#elif UNITY_ANDROID
		return AndroidPlugin.Call<string>( "getRandomUUID" ).ToUpper();
#endif
	}
	
	public static string GetUUIDExistOnly()
	{
#if UNITY_IPHONE
		return iPhonePlatform.GetUUIDExistOnly();
#elif UNITY_ANDROID
		return GetUUID();
#endif
	}
	
	public static string GetBundleIdentifier()
	{
#if UNITY_IPHONE
		return iPhonePlatform.BundleIdentifier();
#elif UNITY_ANDROID
		return AndroidPlugin.Call<string>( "PackageName" );
#endif
	}
	
	public static string GetBundleName()
	{
		string bundleIdentifier = GetBundleIdentifier();
		return bundleIdentifier.Substring( bundleIdentifier.LastIndexOf( '.' ) + 1 );
	}
	
	public static void DeleteUUID()
	{
#if UNITY_IPHONE
		iPhonePlatform.DeleteUUID();
#endif
	}
	
	public static string GetBankDeviceID()
	{
#if UNITY_IPHONE
		return iPhonePlatform.GetBankDeviceID();
#elif UNITY_ANDROID
		return AndroidPlugin.Call<string>( "getAndroidID" ).ToUpper();
#endif
	}
	
	public static string GetBuildRevision()
	{
		return BuildTime.BUILD_REVISION;
	}
	
	public static string GetBuildBranch()
	{
		return BuildTime.BUILD_BRANCH;
	}
	
}

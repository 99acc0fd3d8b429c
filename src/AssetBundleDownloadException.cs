/*
 * Download failure carrying an error category and a retry flag alongside the message.
 */
using System;

public class AssetBundleDownloadException : Exception {
	public enum ERRORCODE {
		UNKNOWN = 0,
		FILEIO,
		FILEEOF,
	}

	public ERRORCODE errorCode;
	public bool retry = false;

	public AssetBundleDownloadException( string msg, ERRORCODE code ) : base( msg ) {
		errorCode = code;
	}

}

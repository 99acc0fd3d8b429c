/// <summary>
/// Application-wide preferences handed to the plug-ins at start.
/// </summary>
public static class AppPreference
{
	private static bool debug_ = false;
	/// <summary>
	/// Stays null until IAPDefinition_setBase64encodedpublickey is called, so reading the property
	/// before that gives null.
	/// </summary>
	private static string iap_base64_encoded_public_key_ = null;

	public static bool debug { get { return debug_; } }
	public static string iap_base64_encoded_public_key { get { return iap_base64_encoded_public_key_; } }

	/// <summary>
	/// Both setters are plain assignments: the last call wins, and nothing checks the value.
	/// </summary>
	public static void DebugLogDefinition_setDebug(bool in_debug)
	{
		debug_ = in_debug;
	}

	public static void IAPDefinition_setBase64encodedpublickey(string in_key)
	{
		iap_base64_encoded_public_key_ = in_key;
	}
}

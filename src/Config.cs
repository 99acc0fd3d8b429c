/// <summary>
/// Connection settings read by ServerWebAccessControl.
/// </summary>
public static class Config
{
	/// <summary>Sends the request body as one encrypted "param" value when true.</summary>
	public static bool encryptParam = false;
	public static string stUserAgent = "ellania";
}

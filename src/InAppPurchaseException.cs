/// <summary>
/// IAP例外.
/// </summary>
internal class InAppPurchaseException : System.Exception
{
	/// <summary>
	/// Values stored in ErrorCode: 1 and 2 come from selection and start failures, 3 and 4 from
	/// OnPurchaseAborted's status mapping.
	/// </summary>
	public const int ERRCODE_IAP_SELECTPRODUCT = 1;
	public const int ERRCODE_IAP_STARTPURCHASE = 2;
	public const int ERRCODE_IAP_FAILEDMESSAGE = 3;
	public const int ERRCODE_IAP_DEFERREDMESSAGE = 4;

	public int ErrorCode;

	public InAppPurchaseException(int errorCode, string msg) : base(msg)
	{
		ErrorCode = errorCode;
	}
}

/// <summary>
/// Receives the DbgDbgRegistAccount reply into account_id. That field starts as an empty string,
/// not null, so reading it after a failed parse gives "". ParseResponse steps
/// ServerResponseParseHelper.ParseClass_DbgDbgRegistAccountResponse with MoveNext and yields
/// between steps. On any exception it records the error through SetException and stops.
/// </summary>
public class DbgDbgRegistAccountResponse : ServerWebResponse
{
	// DbgDbgRegistAccount

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public DbgDbgRegistAccountResponse()
    {
        this.account_id = string.Empty;
        this.__type = "DbgDbgRegistAccount";
    }

    public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator ie = ServerResponseParseHelper.ParseClass_DbgDbgRegistAccountResponse(dictionary, this);
        while (true)
        {
            try
            {
                if (!ie.MoveNext())
                {
                    break;
                }
            }
            catch (System.Exception e)
            {
                this.SetException(e);
                break;
            }
            yield return ie;
        }
        yield break;
    }

	// response member variables.
    public string account_id;
}

/// <summary>
/// Receives the RegistAccount reply into account_id. The field starts as an empty string, not null,
/// and keeps that value if parsing ends early. ParseResponse advances
/// ServerResponseParseHelper.ParseClass_RegistAccountResponse one MoveNext at a time and yields
/// after each step. Any exception goes to SetException and stops the loop.
/// </summary>
public class RegistAccountResponse : ServerWebResponse
{
	// RegistAccount

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RegistAccountResponse()
    {
        this.account_id = string.Empty;
        this.__type = "RegistAccount";
    }

    public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator ie = ServerResponseParseHelper.ParseClass_RegistAccountResponse(dictionary, this);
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

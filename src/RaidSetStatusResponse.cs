/// <summary>
/// Receives the RaidSetStatus reply, which adds no fields beyond the base type and the __type tag.
/// ParseResponse still runs ServerResponseParseHelper.ParseClass_RaidSetStatusResponse step by step
/// and yields between steps. A thrown exception is stored with SetException and ends the loop.
/// </summary>
public class RaidSetStatusResponse : ServerWebResponse
{
	// RaidSetStatus

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RaidSetStatusResponse()
    {
        this.__type = "RaidSetStatus";
    }

    public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator ie = ServerResponseParseHelper.ParseClass_RaidSetStatusResponse(dictionary, this);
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
}

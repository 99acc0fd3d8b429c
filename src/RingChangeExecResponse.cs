/// <summary>
/// Receives the RingChangeExec reply into ring_num, which starts at 0 and keeps that value unless
/// the parser sets it. ParseResponse steps
/// ServerResponseParseHelper.ParseClass_RingChangeExecResponse with MoveNext and yields between
/// steps. It hands any exception to SetException and ends.
/// </summary>
public class RingChangeExecResponse : ServerWebResponse
{
	// RingChangeExec

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RingChangeExecResponse()
    {
        this.ring_num = 0;
        this.__type = "RingChangeExec";
    }

    public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator ie = ServerResponseParseHelper.ParseClass_RingChangeExecResponse(dictionary, this);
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
    public int ring_num;
}

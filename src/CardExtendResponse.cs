/// <summary>
/// Holds the CardExtend reply in card_max and cp_num, which stay 0 until the parser sets them.
/// ParseResponse advances the enumerator from
/// ServerResponseParseHelper.ParseClass_CardExtendResponse one MoveNext at a time and yields it
/// after each step. If a step throws, the exception goes to SetException and the walk ends there
/// instead of reaching the caller.
/// </summary>
public class CardExtendResponse : ServerWebResponse
{
	// CardExtend

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public CardExtendResponse()
    {
        this.card_max = 0;
        this.cp_num = 0;
        this.__type = "CardExtend";
    }

    public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator ie = ServerResponseParseHelper.ParseClass_CardExtendResponse(dictionary, this);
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
    public int card_max;
    public int cp_num;
}

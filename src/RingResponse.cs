/// <summary>
/// Receives the Ring reply. list (shop items) and packs start null, and ring_num and banner_id
/// start at 0; each keeps its initial value unless the parser assigns it. ParseResponse drives
/// ServerResponseParseHelper.ParseClass_RingResponse step by step and yields after each step. An
/// exception is passed to SetException and ends the walk.
/// </summary>
public class RingResponse : ServerWebResponse
{
	// Ring

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public RingResponse()
    {
        this.list = null;
        this.packs = null;
        this.ring_num = 0;
        this.banner_id = 0;
        this.__type = "Ring";
    }

    public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator ie = ServerResponseParseHelper.ParseClass_RingResponse(dictionary, this);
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
    public ShopItemData[] list;
    public GachaPack[] packs;
    public int ring_num;
    public int banner_id;
}

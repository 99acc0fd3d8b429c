/// <summary>
/// Receives the ScenarioList reply into the episode array, which starts null and stays null unless
/// the parser assigns it. ParseResponse advances
/// ServerResponseParseHelper.ParseClass_ScenarioListResponse one MoveNext at a time and yields
/// between steps. On an exception it calls SetException and stops.
/// </summary>
public class ScenarioListResponse : ServerWebResponse
{
	// ScenarioList

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ScenarioListResponse()
    {
        this.episode = null;
        this.__type = "ScenarioList";
    }

    public override System.Collections.IEnumerator ParseResponse(System.Collections.Generic.Dictionary<string, object> dictionary)
    {
        System.Collections.IEnumerator ie = ServerResponseParseHelper.ParseClass_ScenarioListResponse(dictionary, this);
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
    public EpisodeData[] episode;
}

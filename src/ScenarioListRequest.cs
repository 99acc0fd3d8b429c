/// <summary>
/// Builds the request to ScenarioList.do that sends one integer, scenario_type, as a decimal
/// string: 3 becomes "3". Instances come only from Create, since the constructor is private. The
/// constructor stores the value and wires RequestFactory and the static ResponseFactory into the
/// base delegates. RequestFactory uses NetworkContext.baseURL unchanged. RequestFactory_Common
/// appends the endpoint, adds the field, and marks the request as session-bound on SERVER_TYPE.SIM.
/// The public field is read when the form is built, so a change made after Create is what gets
/// sent.
/// </summary>
public class ScenarioListRequest : ServerWebRequestFunctions
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    private ScenarioListRequest (int scenario_type)
    {
        this.ReqFactoryDelegate = new ServerWebRequestFunctions.ServerWebRequestFactoryDelegate(this.RequestFactory);
        this.RespFactoryDelegate = new ServerWebRequestFunctions.ServerResponseFactoryDelegate(ScenarioListRequest.ResponseFactory);
        this.scenario_type = scenario_type;
    }

    static public ScenarioListRequest Create(int scenario_type)
    {
        return new ScenarioListRequest(scenario_type);
    }

    public ServerWebRequest RequestFactory_Common(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs, string stBaseURL)
    {
        string url = stBaseURL + "ScenarioList.do";
        UnityEngine.WWWForm form = new UnityEngine.WWWForm();
        // パラメータ格納
        form.AddField("scenario_type", this.scenario_type.ToString());

        ServerWebRequest request = new ServerWebRequest(url, form, rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, "ScenarioList", funcs);

        request.sessionExist = true;
        request.ServerType = SERVER_TYPE.SIM;
        return request;
    }

    public ServerWebRequest RequestFactory(ServerResponseDelegate rspDelegate, ServerResponseDelegate rspErrDelegate, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal, ServerWebRequestFunctions funcs)
    {
        return this.RequestFactory_Common(rspDelegate, rspErrDelegate, errmsgHandler, errmsgHandlerFatal, funcs, NetworkContext.baseURL);
    }

    static public ServerWebResponse ResponseFactory()
    {
        return new ScenarioListResponse();
    }

	// method member variables.
    public int scenario_type;
}

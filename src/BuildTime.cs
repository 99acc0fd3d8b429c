 
/// <summary>
/// Holds fixed build-description strings as static readonly fields.
/// </summary>
public class BuildTime 
{
    public static readonly string BUILD_TIME="2015/08/18 12:34:03";
    public static readonly string BUILD_VERSION="1.0.0";
    public static readonly string BUILD_REVISION="";
    public static readonly string BUILD_BRANCH="trunk";
}

/// <summary>
/// Names four Windows Sockets error numbers so that socket failures can be compared by constant.
/// </summary>
public class SocketExceptionErrorCode {
    public const int WSAENETUNREACH = 10051; // ネットワークに到達不能。
    public const int WSAETIMEDOUT = 10060; //接続時間切れ。接続処理の時間切れ。
    public const int WSAEHOSTUNREACH = 10065; //ホストに到達不能。
    public const int WSAHOST_NOT_FOUND = 11001; //ホストを見つけられなかった。
}

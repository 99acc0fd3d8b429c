/*
 * Base type for parsed server replies. A subclass fills the common fields in ParseResponse, and
 * callers classify the outcome with the Is* checks, which read only res_code or the stored
 * exception. ErrorResponse parses nothing and keeps the defaults, and the two exception types
 * carry a server result code or an HTTP status to whoever handles the failure.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;

public abstract class ServerWebResponse
{
	public int res_code;
	public string url;
	public int[] award;
	public string[] telop;
	public Exception exception;
	public string __type;

	public int client_wait;


	public ServerWebResponse ()
	{
		// Because res_code starts at the error code, a response that is never parsed reports
		// IsError and not IsSuccess.
		this.res_code = GameDef.RES_CODE_ERROR;
		this.url = null;
		this.award = null;
		this.telop = null;
		this.exception = null;
		this.__type = string.Empty;
		this.client_wait = 0;
	}

	public abstract IEnumerator ParseResponse (Dictionary<string, object> dictionary);

	public bool IsSuccess ()
	{
		// Both conditions must hold: a success code still counts as failure once an exception has
		// been recorded.
		return this.res_code == GameDef.RES_CODE_SUCCESS && this.exception == null;
	}

	public bool IsError ()
	{
		bool rtn = false;
		if (this.res_code == GameDef.RES_CODE_ERROR)
		{
			rtn = true;
		}
		return rtn;
	}

	public bool IsFatalError ()
	{
		bool rtn = false;
		// This is a range test, not an equality: every code at or below the fatal threshold counts
		// as fatal.
		if (this.res_code <= GameDef.RES_CODE_FATAL_ERROR)
		{
			rtn = true;
		}
		return rtn;
	}

	public bool IsVersionUpdate ()
	{
		bool rtn = false;
		if (this.res_code == GameDef.RES_CODE_DATA_VERSION_UPDATE)
		{
			rtn = true;
		}
		return rtn;
	}

	public bool IsMaintenance ()
	{
		bool rtn = false;
		if (this.res_code == GameDef.RES_CODE_MAINTENANCE)
		{
			rtn = true;
		}
		return rtn;
	}

	public bool IsTimeout ()
	{
		bool rtn = false;
		if (this.exception != null && this.exception is TimeoutException)
		{
			rtn = true;
		}
		return rtn;
	}

	/** 
	 * \brief リトライ可能なエラーかをチェックする
	 * \return true:リトライ可能, false:リトライ不可
	 */
	public bool IsRetry ()
	{
		bool rtn = false;
		// Only socket errors can be retried, and only the three codes below; TimeoutException is
		// reported by IsTimeout, not here.
		if (this.exception != null && this.exception is System.Net.Sockets.SocketException)
		{
			System.Net.Sockets.SocketException socket_error = this.exception as System.Net.Sockets.SocketException;
			//サーバー側で一時的にレスポンスを返せない場合などに発生するのでリトライの対象とする
			switch (socket_error.ErrorCode)
			{
			case SocketExceptionErrorCode.WSAENETUNREACH: //Trying to access unreachable network (disconnect)
			case SocketExceptionErrorCode.WSAETIMEDOUT: //connection to remote host has expired (timeout)
			case SocketExceptionErrorCode.WSAHOST_NOT_FOUND: //no such host was found (disconnect)
				rtn = true;
				break;
			default:
				break;
			}
		}
		return rtn;
	}

	public void SetException (Exception ex)
	{
		// Keeps the first exception and ignores later calls, so the original cause is not
		// overwritten.
		if (this.exception == null)
		{
			this.exception = ex;
		}
	}
}

#region ServerWebResponse.ErrorResponse

public class ErrorResponse : ServerWebResponse
{
	public ErrorResponse ()
	{
		__type = "Error";
	}

	public override IEnumerator ParseResponse (Dictionary<string, object> dictionary)
	{
		yield return null;
	}
}

#endregion

#region ServerWebResponse.Exception

/** 
 * \brief サーバーのエラーレスポンスを受け取ったときに投げられる例外クラス
 */
public class ServerWebResponseException : Exception
{
	public int res_code;
	public int client_wait;

	/// <summary>
	/// client_wait is not set here and stays 0 unless it is assigned afterwards.
	/// </summary>
	public ServerWebResponseException (string msg, int res_code) : base (msg)
	{
		this.res_code = res_code;
	}
}

/** 
 * \brief HTTPのステータスコードを伴って投げられる例外クラス
 */
public class StatusCodeException : Exception
{
	public HttpStatusCode statusCode;
	public StatusCodeException (string msg, HttpStatusCode stCode) : base (msg)
	{
		this.statusCode = stCode;
	}
}

#endregion

/*
 * Runs server requests for a caller and tracks whether one is in flight. Request sets the mode to
 * Connecting, passes the request and two completion callbacks to ServerWebRequestFacade, and keeps
 * the returned handle so Abort can cancel it. Each callback returns the mode to Wait and drops the
 * handle. The shorter overloads fill the missing arguments with false or null and forward to the
 * five-argument one.
 */
using System;

using UnityEngine;

public class ConnectBase
{
#region プロパティ
	protected enum Mode 
	{
		Wait,
		Connecting,
	}
	
	protected Mode m_Mode;
	public bool IsConnecting
	{
		get
		{	
			return ( m_Mode == Mode.Connecting );
		}
	}
#endregion
	
#region ソースコード

	ServerWebRequest m_CurrentWebRequest;
	int m_Counter;	// 通信中インジケータの表示数
	
	/// <summary>
	/// The finalizer cancels a request that is still marked as connecting when the object is
	/// collected.
	/// </summary>
	~ConnectBase()
	{
		if ( IsConnecting )
		{
			Abort();
		}
	}
	
	public bool Request( ServerWebRequestFunctions req, Action<bool, ServerWebResponse> dlgt )
	{
		if ( Request( req, dlgt, false ) == false )
		{
			return false;
		}
		return true;
	}
	
	public bool Request( ServerWebRequestFunctions req, Action<bool, ServerWebResponse> dlgt, bool indicator )
	{
		if ( Request( req, dlgt, indicator, null ) == false )
		{
			return false;
		}
		return true;
	}
	
	public bool Request( ServerWebRequestFunctions req, Action<bool, ServerWebResponse> dlgt, bool indicator, ServerWebAccessManager.ErrorMessageHandler errmsgHandler )
	{
		if ( Request( req, dlgt, indicator, errmsgHandler, null ) == false )
		{
			return false;
		}
		return true;
	}
	
	public bool Request( ServerWebRequestFunctions req, Action<bool, ServerWebResponse> dlgt, bool indicator, ServerWebAccessManager.ErrorMessageHandler errmsgHandler, ServerWebAccessManager.ErrorMessageHandler errmsgHandlerFatal )
	{
		m_Mode = Mode.Connecting;
		if ( indicator )	// 通信中インジケータ
		{
			m_Counter++;
		}
		// The first callback calls dlgt only for a non-null successful response; the second always
		// calls it, with IsSuccess as the flag.
		m_CurrentWebRequest = ServerWebRequestFacade.Request( 
		                      delegate ( SERVER_TYPE serverType, ServerWebResponse resp )
		{
			m_Mode = Mode.Wait;
			m_CurrentWebRequest = null;
			if ( indicator )	// 通信中インジケータ
			{
				// Kept at a floor of zero because Abort may already have cleared the counter
				// before a late callback arrives.
				if ( m_Counter > 0 )
				{
					m_Counter--;
				}
			}
			if ( resp != null && resp.IsSuccess() )
			{
				if ( dlgt != null )
				{
					dlgt( true, resp);
				}
			}
		},
		delegate ( SERVER_TYPE serverType, ServerWebResponse resp )
		{
			m_Mode = Mode.Wait;
			m_CurrentWebRequest = null;
			if ( indicator )	// 通信中インジケータ
			{
				if ( m_Counter > 0 )
				{
					m_Counter--;
				}
			}
			if ( dlgt != null )
			{
				if ( !resp.IsSuccess() )
				{
					dlgt( false, resp);
				}
				else {
					dlgt( true, resp);
				}
			}
		} ,
		                      req,
		                      errmsgHandler,
		                      errmsgHandlerFatal );
		// Always true; failures reach the caller only through dlgt.
		return true;
	}
	
	public void Abort()
	{
		while ( m_Counter > 0 )
		{
			m_Counter--;
		}
		if ( m_CurrentWebRequest != null )
		{
			ServerWebRequestFacade.Abort( m_CurrentWebRequest );
			m_CurrentWebRequest = null;
		}
		m_Mode = Mode.Wait;
	}
#endregion
}

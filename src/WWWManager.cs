/*
 * Runs HTTP requests one at a time. Each Request overload queues a factory that builds a WWW, and
 * Update starts the head of the queue only when no request is in flight. RequestCoroutine waits
 * for the transfer, runs the optional error coroutine if the transfer failed, invokes the callback
 * and disposes the WWW, which lets Update take the next entry. The component disables itself when
 * idle, and AddRequest re-enables it.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WWWManager : MonoBehaviour
{
	private class RequestData
	{
		public Func<WWW> request_;
		public Action<WWW> callback_;
		/// <summary>
		/// When true, the entry stays at the head of the queue until Caching.ready; only the
		/// LoadFromCacheOrDownload overload sets it.
		/// </summary>
		public bool wait_cache_;
		
		public RequestData(Func<WWW> request, Action<WWW> callback, bool wait_cache)
		{
			this.request_ = request;
			this.callback_ = callback;
			this.wait_cache_ = wait_cache;
		}
	}

	public Func<WWW, IEnumerator> error_coroutine_;
	
	private Queue<RequestData> queue_ = new Queue<RequestData>();
	private WWW www_;
	private Action<WWW> callback_;

	private string instant_cookie_ = string.Empty;
	
	public WWW current_www { get { return this.www_; } }
	public bool is_busy { get { return this.www_ != null || queue_.Count > 0; } }

	void Update()
	{
		if (this.www_ == null)
		{
			if (this.queue_.Count > 0)
			{
				if (!this.queue_.Peek().wait_cache_ || Caching.ready)
				{
					var l_data = this.queue_.Dequeue();
					// The WWW is constructed only here, so a queued transfer does not begin until
					// every earlier one has finished.
					www_ = l_data.request_();
					callback_ = l_data.callback_;
					StartCoroutine(this.RequestCoroutine());
				}
			}
			else
			{
				// Stops Update calls while there is nothing to do; AddRequest sets enabled again.
				this.enabled = false;
			}
		}
	}
	
	public void Request(string url, Action<WWW> callback)
	{
		this.AddRequest(()=> { return new WWW(url); }, callback, false);
	}
	
	public void Request(string url, byte[] post_data, Action<WWW> callback)
	{
		this.AddRequest(()=> { return new WWW(url, post_data); }, callback, false);
	}
	
	public void Request(string url, byte[] post_data, Dictionary<string, string> headers, Action<WWW> callback)
	{
		// Adds the stored cookie to the caller's own dictionary, which the factory then captures.
		headers = _addInstantCookie(headers);
		this.AddRequest(()=> { return new WWW(url, post_data, headers); }, callback, false);
	}
	
	public void Request(string url, WWWForm form, Action<WWW> callback)
	{
		this.AddRequest(()=> { return new WWW(url, form); }, callback, false);
	}
	
	public void RequestAssetBundle(string url, int version, Action<WWW> callback)
	{
		this.RequestAssetBundle(url, version, 0, callback);
	}
	
	public void RequestAssetBundle(string url, int version, uint crc, Action<WWW> callback)
	{
		this.AddRequest(()=> { return WWW.LoadFromCacheOrDownload(url, version, crc); }, callback, true);
	}
	
	public void RequestAssetBundle(string url, Action<WWW> callback)
	{
		this.AddRequest(()=> { return new WWW(url); }, callback, false);
	}
	
	public static string GetStreamingAssetsPath(string path)
	{
		string l_str = Application.streamingAssetsPath + "/" + path;
		return l_str;
	}
	
	private void AddRequest(Func<WWW> request, Action<WWW> callback, bool wait_cache)
	{
		this.queue_.Enqueue(new RequestData(request, callback, wait_cache));
		this.enabled = true;
	}
	
	private IEnumerator RequestCoroutine()
	{
		yield return www_;
		
		bool error = !String.IsNullOrEmpty(www_.error);

		if (error && this.error_coroutine_ != null)
		{
			// The error handler runs to completion before the callback, so it acts on the failed
			// WWW first.
			yield return StartCoroutine(this.error_coroutine_(www_));
		}

		if (callback_ != null)
		{
			callback_(www_);
		}
			
		// Clearing www_ is what lets Update dequeue the next request.
		www_.Dispose();
		www_ = null;
		callback_ = null;
	}
	
	// 通信の度にCookieのKey名が変わる場合はこの関数で動的に保存して使用する
	private Dictionary<string, string> _addInstantCookie(Dictionary<string, string> in_headers)
	{
		if (!instant_cookie_.Equals(string.Empty))
		{
			in_headers.Add("Cookie", instant_cookie_);
		}
		
		return in_headers;
	}
	
	private void _saveInstantCookie(WWW in_www)
	{
		Dictionary<string, string> l_headers = in_www.responseHeaders;
		String l_cookie = string.Empty;
		foreach (var l_key_value in l_headers)
		{
			if (l_key_value.Key.ToLower().Equals("set-cookie"))
			{
				// Each header whose key matches "set-cookie" in any letter case is appended with a
				// "; " separator, so values a and b give "a; b; ".
				l_cookie += (l_key_value.Value + "; ");
			}
		}

		if (!l_cookie.Equals(string.Empty))
		{
			instant_cookie_ = l_cookie;
		}
	}
}

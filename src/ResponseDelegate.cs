using UnityEngine;
using System;

/// <summary>
/// Server Response Delegate.
/// </summary>
public delegate void ServerResponseDelegate(SERVER_TYPE serverType, ServerWebResponse response);

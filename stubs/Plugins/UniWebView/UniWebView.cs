// Stand-in for UniWebView: written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

public class UniWebView : UnityEngine.MonoBehaviour { }
public struct UniWebViewEdgeInsets { }
public class UniWebViewMessage { }

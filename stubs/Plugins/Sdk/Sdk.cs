// Stand-in for the ad, reward, analytics, push and video SDKs (not rebuilt): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

public class NoahUnity { }
public class SysNoahFacade { }
public class AtomManager : UnityEngine.MonoBehaviour { }
public class InAppPurchaseInitSequence { }
public class PnoteInitSequence { }

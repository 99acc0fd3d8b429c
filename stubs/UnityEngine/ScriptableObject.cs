// Stand-in for the Unity engine (UnityEngine): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class ScriptableObject : Object { }
}

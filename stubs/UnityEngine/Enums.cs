// Stand-in for the Unity engine (UnityEngine): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public enum TextAlignment { Left, Center, Right }
public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }
}

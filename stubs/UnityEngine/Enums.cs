// Stand-in for the Unity engine (UnityEngine): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public enum TextAlignment { Left, Center, Right }
public enum RuntimePlatform { Android, IPhonePlayer }
public enum CameraClearFlags { Skybox, SolidColor, Depth, Nothing }
}

// Stand-in for the Unity engine (UnityEngine): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
public class Renderer : Component { }
public class MeshRenderer : Renderer { }
public class MeshFilter : Component { }
public class Mesh : Object { }
public class Material : Object { }
public class Texture : Object { }
public class Texture2D : Texture { }
}

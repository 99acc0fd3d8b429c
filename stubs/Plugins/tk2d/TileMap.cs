// Stand-in for 2D Toolkit (tk2d): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace tk2dRuntime.TileMap
{
public class TileMap : UnityEngine.MonoBehaviour { }
}

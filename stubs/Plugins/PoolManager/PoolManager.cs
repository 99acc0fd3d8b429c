// Stand-in for Pool Manager (PathologicalGames): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

namespace PathologicalGames
{
public static class PoolManager { }
public class SpawnPool : UnityEngine.MonoBehaviour { }
public class PrefabPool { }
}

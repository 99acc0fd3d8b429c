// Stand-in for PlayMaker (HutongGames.PlayMaker): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

public class PlayMakerFSM : UnityEngine.MonoBehaviour { }

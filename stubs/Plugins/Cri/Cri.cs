// Stand-in for CRI audio and movie (CriWare): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

public class CriAtom : UnityEngine.MonoBehaviour { }
public class CriAtomSource : UnityEngine.MonoBehaviour { }
public class CriAtomExAcb { }
public class CriMovie { }

// Stand-in for 2D Toolkit (tk2d): written from the callers in src/, not the real library.
using System;
using System.Collections;
using System.Collections.Generic;

public class tk2dBaseSprite : UnityEngine.MonoBehaviour { }
public class tk2dSprite : tk2dBaseSprite { }
public class tk2dSlicedSprite : tk2dBaseSprite { }
public class tk2dClippedSprite : tk2dBaseSprite { }
public class tk2dAnimatedSprite : tk2dSprite { }
public class tk2dTextMesh : UnityEngine.MonoBehaviour { }
public class tk2dSpriteCollectionData : UnityEngine.MonoBehaviour { }
public class tk2dSpriteDefinition { }
public class tk2dSpriteAnimator : UnityEngine.MonoBehaviour { }
public class tk2dSpriteAnimationClip { }
public class tk2dSpriteAnimationFrame { }
public class tk2dCamera : UnityEngine.MonoBehaviour { }
public class tk2dUICamera : UnityEngine.MonoBehaviour { }
public class tk2dButton : UnityEngine.MonoBehaviour { }
public class tk2dUIBaseItemControl : UnityEngine.MonoBehaviour { }
public class tk2dUIItem : UnityEngine.MonoBehaviour { }
public class tk2dUIScrollableArea : UnityEngine.MonoBehaviour { }
public class tk2dUIScrollbar : UnityEngine.MonoBehaviour { }
public class tk2dUIProgressBar : UnityEngine.MonoBehaviour { }
public class tk2dUITweenItem : UnityEngine.MonoBehaviour { }
public class tk2dNative { }

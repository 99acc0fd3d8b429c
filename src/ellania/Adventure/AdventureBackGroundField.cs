/*
 * Holds one background image object and two fade overlays, and exposes the overlays and the
 * image's sprite tint. Loading a new background disposes the current image first, then loads a
 * bundle PNG into the same object.
 */
namespace ellania.Adventure {
using System;
using UnityEngine;

public class AdventureBackGroundField : MonoBehaviour, IDisposable {
    [SerializeField]
    AdventureImageObject image_object_ = null;

    [SerializeField]
    tk2dSprite         back_change_fade_     = null;

    [SerializeField]
    FadeQuad           back_change_white_fade_ = null;

    public tk2dSprite back_change_fade {
        get { return back_change_fade_; }
    }

    public FadeQuad back_change_white_fade {
        get { return back_change_white_fade_; }
    }

    public GameObject bg_object {
        get { return image_object_.gameObject; }
    }

    public Color bg_color {
        get { return image_object_.sprite.color; }
        set { image_object_.sprite.color = value; }
    }

    public GameObject createBackGround( string in_bg_name )
    {
        // The same image object is reused, so the current background is released before the new
        // one loads.
        image_object_.Dispose();

        // For example, "forest" becomes "Assets/Bundles/adv/backgrounds/forest.png".
        string file_name = "Assets/Bundles/adv/backgrounds/" + in_bg_name + ".png";
        image_object_.load( file_name, AdventureImageObject.LoadType.Bundle );

        return image_object_.gameObject;
    }

    public void Dispose()
    {
        image_object_.Dispose();
    }

    public void resetPosition()
    {
        // Puts the image back at the local origin in x and y, with z set to 1.
        image_object_.transform.localPosition = new Vector3(0.0f, 0.0f, 1.0f);
    }
}
}

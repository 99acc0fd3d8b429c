/*
 * Pulses a tk2d sprite's alpha forever with iTween. Start fades it from 0 to 1, and each
 * completion callback flips between fading down to alpha_value_ and back up to 1, each leg lasting
 * fade_time_ seconds. fade_type_ records which leg is running so _itweenEnd can pick the next one.
 */
using UnityEngine;
using System.Collections;

public class FadeIcon : MonoBehaviour {

	private Hashtable hash_table_ = new Hashtable();
	
	private enum FadeType{
		FadeIn,
		FadeOut,
	}
	
	private FadeType fade_type_;
	
	[SerializeField]
	private tk2dSprite sprite_;
	[SerializeField]
	private float alpha_value_;
	[SerializeField]
	private float fade_time_;
	
	// Use this for initialization
	private void Start () {
		fade_type_ = FadeType.FadeIn;
		
		_fade( 0.0f , 1.0f );
	}
	
	private void _fadeInItem(){
		fade_type_ = FadeType.FadeIn;
		_fade( alpha_value_ , 1.0f );
	}
	
	private void _fadeOutItem(){
		fade_type_ = FadeType.FadeOut;
		_fade( 1.0f , alpha_value_ );
	}
	
	private void _fade( float from , float to ){
		hash_table_.Clear();
		hash_table_.Add("from" , from );
		hash_table_.Add("to" , to );
		hash_table_.Add("time" , fade_time_ );
		// iTween finds both callbacks by method name on this GameObject, so renaming
		// _itweenValueCallBack or _itweenEnd silently stops the loop.
		hash_table_.Add("onupdate" , "_itweenValueCallBack");
		hash_table_.Add("onupdatetarget" , this.gameObject);
		hash_table_.Add("oncomplete", "_itweenEnd");
		hash_table_.Add("oncompletetarget" , this.gameObject );
		
		iTween.ValueTo( sprite_.gameObject , hash_table_ );
	}
	
	private void _itweenValueCallBack( float a ){
		// Color is a struct, so the alpha is changed on a copy and then written back.
		var tmp_color = sprite_.color;
		tmp_color.a = a;
		sprite_.color = tmp_color;
	}
	
	private void _itweenEnd(){
		if( fade_type_ == FadeType.FadeIn ){
			_fadeOutItem();
		} else
		if( fade_type_ == FadeType.FadeOut ){
			_fadeInItem();
		} else {
			Debug.LogError("--- Error ---");
		}
	}
}

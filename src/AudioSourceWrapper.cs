/*
 * Wraps one AudioSource component and tracks its play and pause state, a two-part volume and a
 * timed fade of the second part. The AudioSource volume is set to primary_volume times
 * secondary_volume. The owning group writes the primary part and the caller writes the secondary
 * part. Create adds a fresh AudioSource to a GameObject. Stop destroys that component and clears
 * the reference, which is how an owning AudioGroup knows to drop the wrapper. Update must run each
 * frame to detect a finished clip and advance the fade.
 */
using UnityEngine;


public class AudioSourceWrapper
{
	/*==========================================================================================*/
	public AudioSource audio_source
	{
		get{ return audio_source_; }
		set{ audio_source_ = value; }
	}
	
	/*==========================================================================================*/
	public bool is_playing
	{
		// False once the AudioSource is gone, even if the flag was left set.
		get{ return ( audio_source_ != null && is_playing_ ); }
	}
	
	/*==========================================================================================*/
	public bool is_pausing
	{
		get{ return ( audio_source_ != null && is_pausing_ ); }
	}

	/*==========================================================================================*/
	public float primary_volume
	{
		get
		{
			return primary_volume_;
		}
		// Values are clamped to 0..1, so 1.5 is stored as 1 and -0.2 as 0.
		set
		{
			// 音量を設定.
			primary_volume_ = Mathf.Clamp01(value);
			
			// 各音量を計算.
			UpdateVolume();
		}
	}

	/*==========================================================================================*/
	public float secondary_volume
	{
		get
		{
			return secondary_volume_;
		}
		set
		{
			// Setting the secondary volume directly ends any fade and reports it to the fade
			// callback as not finished.
			SetSecondaryVolume( value );
		}
	}

	/*==========================================================================================*/
	public void Play()
	{
		// Without a source or a clip nothing plays and is_playing keeps its value; the pause flag
		// is cleared either way.
		if( audio_source_ != null && audio_source_.clip != null )
		{
			is_playing_ = true;
			audio_source_.Play();
		}
		
		is_pausing_ = false;
	}

	/*==========================================================================================*/
	public void Stop()
	{
		if( audio_source_ != null )
		{
			audio_source_.Stop();
			// Destroys only the AudioSource component, not its GameObject.
			GameObject.Destroy( audio_source_ );
			audio_source_ = null;
		}
		
		is_playing_ = false;
		is_pausing_ = false;
		
		// A stop ends a running fade and reports it as not finished.
		secondary_volume_fading_ = false;
		SecondaryVolumeFadeCallback( false );
	}

	/*==========================================================================================*/
	public void Pause()
	{
		if( audio_source_ != null )
		{
			// Has no effect once the source is destroyed, so a stopped wrapper cannot enter the
			// paused state.
			audio_source_.Pause();
			is_playing_ = false;
			is_pausing_ = true;
		}
	}
	
	/*==========================================================================================*/
	public void Resume()
	{
		// Only a paused wrapper plays again; Resume on a playing or stopped wrapper does nothing.
		if( is_pausing_ )
		{
			Play();
		}
	}
	
	/*==========================================================================================*/
	public void SecondaryVolumeFadeTo( float to )
	{
		SecondaryVolumeFadeTo( to, null );
	}

	/*==========================================================================================*/
	public void SecondaryVolumeFadeTo( float to, System.Action<bool> callback )
	{
		// Any earlier pending fade callback is told false before it is replaced.
		SecondaryVolumeFadeCallback( false );
		
		secondary_volume_fade_to_ = to;
		// Uses exact float equality. If the volume is already at the target, no fade starts and
		// the callback gets true at once.
		secondary_volume_fading_ = ( secondary_volume_ != secondary_volume_fade_to_ );
		
		if( secondary_volume_fading_ )
		{
			secondary_volume_fade_callback_ = callback;
		}
		else if( callback != null )
		{
			callback( true );
		}
	}
	
	/*==========================================================================================*/
	public void Update()
	{
		// A destroyed source goes through Stop so that a pending fade callback still gets false;
		// the owning group then removes this wrapper.
		if( audio_source_ == null )
		{
			Stop();
			return;
		}
		
		if( is_playing_ && audio_source_.clip == null )
		{
			Stop();
			return;
		}
		
		if( !is_playing_ )
		{
			return;
		}
			
		// A non-looping clip ends when its sample position reaches the clip length. A position at
		// or below zero while Unity reports not playing also counts as ended.
		if( ( !audio_source_.loop && audio_source_.timeSamples >= audio_source_.clip.samples )
			|| ( ( audio_source_.timeSamples <= 0 ) && !audio_source_.isPlaying ) )
		{
			Stop();
			return;
		}
		
		// フェードの更新.
		if( secondary_volume_fading_ )
		{
			if( secondary_volume_ < secondary_volume_fade_to_ )
			{
				// At the default speed 5 with a 0.02 fixed step, each call moves the volume 0.1,
				// and any overshoot is clamped to the target.
				secondary_volume_ += secondary_volume_fade_speed_ * Time.fixedDeltaTime;
				if( secondary_volume_ >= secondary_volume_fade_to_ )
				{
					secondary_volume_ = secondary_volume_fade_to_;
					secondary_volume_fading_ = false;
				}
			}
			else
			{
				secondary_volume_ -= secondary_volume_fade_speed_ * Time.fixedDeltaTime;
				if( secondary_volume_ <= secondary_volume_fade_to_ )
				{
					secondary_volume_ = secondary_volume_fade_to_;
					secondary_volume_fading_ = false;
				}
			}
			
			UpdateVolume();

			if( !secondary_volume_fading_ )
			{
				// Fires true once, when the fade reaches its target.
				SecondaryVolumeFadeCallback( true );
			}
		}
	}
	
	/*==========================================================================================*/
	public static AudioSourceWrapper Create( GameObject obj )
	{
		// Each call adds a new AudioSource component, so several wrappers can share one
		// GameObject.
		return new AudioSourceWrapper { audio_source_ = obj.AddComponent<AudioSource>() };
	}

	/*==========================================================================================*/
	private void SetSecondaryVolume( float volume )
	{
		// 音量を設定.
		secondary_volume_ = Mathf.Clamp01(volume);
		
		// 各音量を計算.
		UpdateVolume();

		// フェードを終了.
		secondary_volume_fading_ = false;
		SecondaryVolumeFadeCallback( false );
	}

	/*==========================================================================================*/
	private void SecondaryVolumeFadeCallback( bool finish )
	{
		// The field is cleared before the call. A callback that starts a new fade therefore keeps
		// its new callback, and the old one is not called twice.
		System.Action<bool> callback = secondary_volume_fade_callback_;
		secondary_volume_fade_callback_ = null;
		
		if( callback != null )
		{
			callback( finish );
		}
	}

	/*==========================================================================================*/
	private void UpdateVolume()
	{
		if( audio_source_ != null )
		{
			audio_source_.volume = primary_volume_ * secondary_volume_;
		}
	}

	AudioSource audio_source_ = null;

	bool is_playing_ = false;
	bool is_pausing_ = false;
	
	float primary_volume_ = 1.0f;
	
	float secondary_volume_ = 1.0f;
	bool secondary_volume_fading_ = false;
	float secondary_volume_fade_speed_ = 5.0f;
	System.Action<bool> secondary_volume_fade_callback_ = null;
	float secondary_volume_fade_to_ = 1.0f;
}

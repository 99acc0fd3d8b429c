/*
 * Owns the game's audio group tree and plays BGM, sound effects and voices through it. Awake
 * builds a master group with three children: bgm, se and voice. The bgm group holds a ducking
 * child that all BGM actually plays in, and se holds a jingle child. Each category plays onto its
 * own child GameObject, which receives one AudioSource per played clip. Each frame, Update
 * advances the whole tree from master, runs any BGM fade step, and fades the ducking group down
 * while a jingle plays or ducking is forced.
 */
using UnityEngine;

public class AudioSystem : MonoBehaviour
{
	/*==========================================================================================*/
	public float master_volume
	{
		// Setting any category volume cancels that group's own fade and recomputes its subtree.
		// For example, master 0.5 and bgm 0.6 give BGM sources a primary volume of 0.3 before
		// ducking.
		set{ master_group_.volume = value; }
		get{ return master_group_.volume; }
	}
	public float bgm_volume
	{
		set{ bgm_group_.volume = value; }
		get{ return bgm_group_.volume; }
	}
	public float se_volume
	{
		set{ se_group_.volume = value; }
		get{ return se_group_.volume; }
	}
	public float voice_volume
	{
		set{ voice_group_.volume = value; }
		get{ return voice_group_.volume; }
	}
	public bool force_ducking
	{
		set{ force_ducking_ = value; }
		get{ return force_ducking_; }
	}
	public AudioSupportData support_data
	{
		set{ support_data_ = value; }
		get{ return support_data_; }
	}


	/*==========================================================================================*/
	public void StopAll()
	{
		master_group_.Stop();
	}

	/*==========================================================================================*/
	public void PauseAll()
	{
		master_group_.Pause();
	}

	/*==========================================================================================*/
	public void ResumeAll()
	{
		master_group_.Resume();
	}

	/*==========================================================================================*/
	public bool IsPlaying()
	{
		return master_group_.IsPlaying();
	}

	/*==========================================================================================*/
	public AudioSourceWrapper PlayBgm( AudioClip clip )
	{
		// BGM loops and plays in the ducking child, so the ducking factor multiplies on top of the
		// bgm and master volumes.
		return ducking_bgm_group_.Play( bgm_group_object_, clip, true );
	}

	/*==========================================================================================*/
	public AudioSourceWrapper PlayBgm( string name )
	{
		// The clip is looked up by name in support_data_, which must be assigned before any
		// name-based play call.
		return PlayBgm( support_data_.GetAudioClipByName( name ) );
	}

	/// <summary>
	/// fade_time_ is a per-frame volume step, not a duration: it is added once per Update until the
	/// target is reached.
	/// </summary>
	public void FadeInBgm(float fade_time)
	{
		fade_time_ = fade_time;
		// Removing the opposite step first keeps fade-in and fade-out from running together.
		// Removing a handler that is not attached leaves the delegate unchanged.
		bgm_fade_ -= _fadeOutUpdate;
		bgm_fade_ += _fadeInUpdate;
	}

	public void FadeOutBgm( float fade_time )
	{
		fade_time_ = fade_time;
		bgm_fade_ -= _fadeInUpdate;
		bgm_fade_ += _fadeOutUpdate;
	}

	void _fadeInUpdate()
	{
		bgm_group_.volume += fade_time_;
		// The target is the saved BGM setting divided by ten. For example, a stored 7 gives 0.7,
		// which a step of 0.1 from zero reaches in about 7 frames.
		float valume = PlayerPrefs.GetInt("valume_bgm") / 10f;
		if (bgm_group_.volume >= valume)
		{
			bgm_group_.volume = valume;
			bgm_fade_ -= _fadeInUpdate;
		}
	}
	void _fadeOutUpdate()
	{
		bgm_group_.volume -= fade_time_;

		// The volume is clamped at zero, after which the step unsubscribes itself.
		if (bgm_group_.volume <= 0.0f)
		{
			bgm_group_.volume = 0f;
			bgm_fade_ -= _fadeOutUpdate;
		}
	}

	/*==========================================================================================*/
	public void StopBgm()
	{
		// Stop, pause, resume and playing checks for BGM act on the ducking group, which is the
		// group holding the BGM sources.
		ducking_bgm_group_.Stop();
	}

	/*==========================================================================================*/
	public void PauseBgm()
	{
		ducking_bgm_group_.Pause();
	}

	/*==========================================================================================*/
	public void ResumeBgm()
	{
		ducking_bgm_group_.Resume();
	}

	/*==========================================================================================*/
	public bool IsPlayingBgm()
	{
		return ducking_bgm_group_.IsPlaying();
	}

	public bool IsPlayingBgm(string in_name)
	{
		return ducking_bgm_group_.IsPlaying(in_name);
	}

	/*==========================================================================================*/
	public AudioSourceWrapper PlaySe( AudioClip clip )
	{
		return se_group_.Play( se_group_object_, clip );
	}

	/*==========================================================================================*/
	public AudioSourceWrapper PlayJingleSe( AudioClip clip )
	{
		// Jingles play on the SE GameObject but in the jingle group. As a result, se_volume
		// applies to them, and BGM is ducked while any jingle plays.
		return jingle_se_group_.Play( se_group_object_, clip );
	}
	
	/*==========================================================================================*/
	public AudioSourceWrapper PlaySe( string name )
	{
		return PlaySe( support_data_.GetAudioClipByName( name ) );
	}
	
	/*==========================================================================================*/
	public void StopSe()
	{
		se_group_.Stop();
	}

	/*==========================================================================================*/
	public void PauseSe()
	{
		se_group_.Pause();
	}

	/*==========================================================================================*/
	public void ResumeSe()
	{
		se_group_.Resume();
	}

	/*==========================================================================================*/
	public bool IsPlayingSe()
	{
		return se_group_.IsPlaying();
	}

	/*==========================================================================================*/
	public AudioSourceWrapper PlayVoice( AudioClip clip )
	{
		return voice_group_.Play( voice_group_object_, clip );
	}

	/*==========================================================================================*/
	public AudioSourceWrapper PlayVoice( string name )
	{
		return PlayVoice( support_data_.GetAudioClipByName( name ) );
	}

	/*==========================================================================================*/
	public void StopVoice()
	{
		voice_group_.Stop();
	}

	/*==========================================================================================*/
	public void PauseVoice()
	{
		voice_group_.Pause();
	}

	/*==========================================================================================*/
	public void ResumeVoice()
	{
		voice_group_.Resume();
	}
	
	/*==========================================================================================*/
	public bool IsPlayingVoice()
	{
		return voice_group_.IsPlaying();
	}

	/// <summary>
	/// When true, BGM stays ducked even with no jingle playing.
	/// </summary>
	bool force_ducking_ = false;

	/*==========================================================================================*/
	void Awake()
	{
		Initialize();
	}
	
	/*==========================================================================================*/
	void Update()
	{
		// Updating from master reaches every group and source in the tree.
		master_group_.Update();

		BgmFadeUpdate();
		
		// ダッキングを制御.
		bool ducking = force_ducking_ || jingle_se_group_.IsPlaying();
		
		// This runs every frame, but VolumeFadeTo only starts a fade when the target differs from
		// the current volume. At the default speed 5, ducking from 1.0 to the 0.3 ducking volume
		// takes about 0.14 s of fixed steps.
		float bgm_ducking_volume = ducking ? bgm_ducking_volume_ : 1.0f;
		
		ducking_bgm_group_.VolumeFadeTo( bgm_ducking_volume );
	}

	void BgmFadeUpdate()
	{
		if (bgm_fade_ != null)
		{
			// Runs whichever fade steps are subscribed, or nothing when the delegate is null.
			bgm_fade_();
		}
	}

	/*==========================================================================================*/
	private void Initialize()
	{
		/*******************************************************************************************/
		master_group_ = new AudioGroup();
		
		/*******************************************************************************************/
		bgm_group_ = new AudioGroup();
		master_group_.AddChild( bgm_group_ );
		
		ducking_bgm_group_ = new AudioGroup();
		bgm_group_.AddChild( ducking_bgm_group_ );
		
		// Group GameObjects are parented under this object, so their AudioSources move with it and
		// are destroyed with it.
		bgm_group_object_ = new GameObject( "BgmGroup" );
		bgm_group_object_.transform.parent = transform;
		
		
		/*******************************************************************************************/
		se_group_ = new AudioGroup();
		master_group_.AddChild( se_group_ );
		
		jingle_se_group_ = new AudioGroup();
		se_group_.AddChild( jingle_se_group_ );
		
		se_group_object_ = new GameObject( "SeGroup" );
		se_group_object_.transform.parent = transform;
		
		/*******************************************************************************************/
		voice_group_ = new AudioGroup();
		master_group_.AddChild( voice_group_ );
		
		voice_group_object_ = new GameObject( "VoiceGroup" );
		voice_group_object_.transform.parent = transform;
	}
	
	/*==========================================================================================*/
	float bgm_ducking_volume_ = 0.3f;
	/// <summary>
	/// Holds the current BGM fade step. Each step unsubscribes itself on reaching its target, which
	/// leaves null when nothing is fading.
	/// </summary>
	System.Action bgm_fade_ = null;
	/// <summary>
	/// Per-frame step. FadeInBgm or FadeOutBgm replaces its -1 default before any fade step runs.
	/// </summary>
	float fade_time_ = -1;
	
	AudioGroup master_group_;
	AudioGroup bgm_group_;
	AudioGroup ducking_bgm_group_;
	GameObject bgm_group_object_;
	
	AudioGroup se_group_;
	AudioGroup jingle_se_group_;
	GameObject se_group_object_;
	
	AudioGroup voice_group_;
	GameObject voice_group_object_;
	
	AudioSupportData support_data_;
}

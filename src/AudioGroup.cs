/*
 * Builds a tree of volume groups, each holding its own audio sources and child groups. A group's
 * effective volume is its own volume times its parent's effective volume. That value is pushed
 * down the tree to every child group and, as primary volume, to every source. Play, Stop, Pause
 * and Resume act on this group's sources and then recurse into children, optionally filtered by
 * clip or clip name. Update is meant to be called once per frame on the root: it updates children
 * first, drops sources whose AudioSource is gone, then steps any volume fade.
 */
using UnityEngine;
using System.Collections.Generic;

public class AudioGroup
{
	/*==========================================================================================*/
	public float volume
	{
		// Setting the volume directly cancels any fade in progress and recomputes the effective
		// volume for this whole subtree at once.
		set
		{
			volume_ = value;
			volume_fading_ = false;
			ClacVolume();
		}
		get{ return volume_; }
	}
	public bool volume_fading
	{
		get{ return volume_fading_; }
	}
	/// <summary>
	/// Units per second. Update steps by speed times Time.fixedDeltaTime, so the default 5 with a
	/// 0.02 step moves the volume 0.1 per call.
	/// </summary>
	public float volume_fade_speed
	{
		set{ volume_fade_speed_ = value; }
		get{ return volume_fade_speed_; }
	}
	public LinkedList< AudioSourceWrapper > source_list
	{
		get{ return source_list_; }
	}

	/*==========================================================================================*/
	public void VolumeFadeTo( float to )
	{
		// The fade starts only when the target differs from the current volume; the actual steps
		// happen in Update.
		volume_fade_to_ = to;
		volume_fading_ = ( volume_ != volume_fade_to_ );
	}

	/*==========************************************************************************************/
	public void AddChild( AudioGroup group )
	{
		// Detaching first keeps a group in at most one parent's children list.
		group.LeaveParent();
		group.parent_ = this;
		
		children_.AddLast( group );
	}

	/*==========================================================================================*/
	public void RemoveChild( AudioGroup group )
	{
		// A group that belongs to another parent is left alone.
		if( group.parent_ == this )
		{
			group.parent_ = null;	
			children_.Remove( group );
		}
	}

	/*==========================================================================================*/
	public void RemoveAllChildren()
	{
		// リストが空になるまで子の親を解除.
		while( children_.First != null )
		{
			children_.First.Value.parent_ = null;
			children_.RemoveFirst();
		}
	}

	/*==========================================================================================*/
	public void LeaveParent()
	{
		if( parent_ != null )
		{
			parent_.RemoveChild( this );
		}
	}
	
	/*==========================================================================================*/
	public bool IsPlaying()
	{
		// ソース.
		for( LinkedListNode<AudioSourceWrapper> node = source_list_.First; node != null; node = node.Next )
		{
			// A source counts only while its AudioSource exists and it has not been paused or
			// stopped.
			if( node.Value.is_playing )
			{
				return true;
			}
		}
		
		// 子.
		for( LinkedListNode<AudioGroup> node = children_.First; node != null; node = node.Next )
		{
			if( node.Value.IsPlaying() )
			{
				return true;
			}
		}
		
		return false;
	}

	public bool IsPlaying(string in_name)
	{
		for (LinkedListNode<AudioSourceWrapper> node = source_list_.First; node != null; node = node.Next)
		{
			if (node.Value.is_playing)
			{
				// String.Equals is an ordinal comparison, so case matters.
				if (node.Value.audio_source.clip.name.Equals(in_name))
				{
					return true;
				}
			}
		}

		// 子.
		for (LinkedListNode<AudioGroup> node = children_.First; node != null; node = node.Next)
		{
			if (node.Value.IsPlaying(in_name))
			{
				return true;
			}
		}

		return false;
	}

	/*==========================================================================================*/
	public AudioSourceWrapper Play( GameObject obj, AudioClip clip )
	{
		// Defaults to a one-shot clip at full per-source volume.
		return Play( obj, clip, false );
	}
		
	/*==========================================================================================*/
	public AudioSourceWrapper Play( GameObject obj, AudioClip clip, bool loop )
	{
		return Play( obj, clip, loop, 1.0f );
	}

	/*==========================================================================================*/
	public AudioSourceWrapper Play( GameObject obj, AudioClip clip, bool loop, float volume )
	{
		// AudioSourceを生成.
		AudioSourceWrapper source = AudioSourceWrapper.Create( obj );
		
		// 管理下に.
		source_list_.AddLast( source );
		
		// AudioSourceに情報を設定.
		AudioSource audio_source = source.audio_source;
		
		audio_source.clip = clip;
		audio_source.loop = loop;
		
		// The source starts from the group's current effective volume. Later group changes
		// overwrite primary_volume, while secondary_volume keeps the per-call volume. Example:
		// effective 0.5 and volume 0.8 give an AudioSource volume of 0.4.
		source.primary_volume = use_volume_;
		source.secondary_volume = volume;
		
		// 再生.
		source.Play();
		
		return source;
	}

	/*==========================================================================================*/
	public void Stop()
	{
		// Stops this group's sources and every descendant's. Stopped sources lose their
		// AudioSource and are removed from the lists on the next Update.
		EnumerateAudioSource( StopAudioSource );
	}
	
	/*==========================================================================================*/
	public void Stop( AudioClip clip )
	{
		// Matches by clip reference, not by name.
		EnumerateAudioSource( clip, StopAudioSource );
	}
	
	/*==========================================================================================*/
	public void Stop( string clip_name )
	{
		// Matches sources whose clip name compares equal to clip_name, here and in every child
		// group.
		EnumerateAudioSource( clip_name, StopAudioSource );
	}

	/*==========================================================================================*/
	static void StopAudioSource( AudioSourceWrapper audio_source )
	{
		audio_source.Stop();
	}

	/*==========================================================================================*/
	public void Pause()
	{
		EnumerateAudioSource( PauseAudioSource );
	}
	
	/*==========================================================================================*/
	public void Pause( AudioClip clip )
	{
		EnumerateAudioSource( clip, PauseAudioSource );
	}
	
	/*==========================================================================================*/
	public void Pause( string clip_name )
	{
		EnumerateAudioSource( clip_name, PauseAudioSource );
	}

	/*==========================================================================================*/
	static void PauseAudioSource( AudioSourceWrapper audio_source )
	{
		audio_source.Pause();
	}

	/*==========================================================================================*/
	public void Resume()
	{
		EnumerateAudioSource( ResumeAudioSource );
	}
	
	/*==========================================================================================*/
	public void Resume( AudioClip clip )
	{
		EnumerateAudioSource( clip, ResumeAudioSource );
	}
	
	/*==========================================================================================*/
	public void Resume( string clip_name )
	{
		EnumerateAudioSource( clip_name, ResumeAudioSource );
	}

	/*==========================================================================================*/
	static void ResumeAudioSource( AudioSourceWrapper audio_source )
	{
		audio_source.Resume();
	}
	
	/*==========================================================================================*/
	public void Update()
	{
		// Children are updated first, so their fades and source cleanup finish before this group's
		// own sources and fade.
		for( LinkedListNode<AudioGroup> node = children_.First; node != null; node = node.Next )
		{
			node.Value.Update();
		}
		
		LinkedListNode<AudioSourceWrapper> source_node = source_list_.First;
		while( source_node != null )
		{
			LinkedListNode<AudioSourceWrapper> delete_node = source_node;
			// Next is read before the current node may be removed, so a removal does not break the
			// walk.
			source_node = source_node.Next;
			
			// アップデート.
			delete_node.Value.Update();
			
			// 再生が終わっているなら.
			if( delete_node.Value.audio_source == null )
			{
				// AudioSourceWrapper nulls its AudioSource when it stops, so finished or stopped
				// sources are dropped here.
				source_list_.Remove( delete_node );
			}
		}
		
		// フェードの更新.
		if( volume_fading_ )
		{
			// An overshoot in either direction is clamped to the target, which also ends the fade.
			// Example: volume 0.25 fading to 0.3 at speed 5 and step 0.02 adds 0.1, reaches 0.35
			// and is clamped to 0.3.
			if( volume_ < volume_fade_to_ )
			{
				volume_ += volume_fade_speed_ * Time.fixedDeltaTime;
				if( volume_ >= volume_fade_to_ )
				{
					volume_ = volume_fade_to_;
					volume_fading_ = false;
				}
			}
			else
			{
				volume_ -= volume_fade_speed_ * Time.fixedDeltaTime;
				if( volume_ <= volume_fade_to_ )
				{
					volume_ = volume_fade_to_;
					volume_fading_ = false;
				}
			}
			
			// Recomputed on every fading frame so that children and sources follow the fade.
			ClacVolume();
		}
	}

	/*==========================================================================================*/
	private void ClacVolume()
	{
		// A root group uses 1.0 as its parent factor, so its effective volume equals its own
		// volume.
		float parent_volume = 1.0f;
		if( parent_ != null )
		{
			parent_volume = parent_.use_volume_;
		}
		
		// 親からの音量を計算.
		CalcVolume( parent_volume );
	}
	
	/*==========================================================================================*/
	private void CalcVolume( float volume )
	{
		// Example: a parent effective volume of 0.8 and an own volume of 0.5 give 0.4. That value
		// is passed to each child as its parent factor and set as primary volume on each source.
		use_volume_ = volume * volume_;
		
		for( LinkedListNode<AudioGroup> node = children_.First; node != null; node = node.Next )
		{
			node.Value.CalcVolume( use_volume_ );
		}
		
		for( LinkedListNode<AudioSourceWrapper> node = source_list_.First; node != null; node = node.Next )
		{
			node.Value.primary_volume = use_volume_;
		}
	}

	/*==========================================================================================*/
	private void EnumerateAudioSource( System.Action<AudioSourceWrapper> callback )
	{
		// Depth-first: this group's sources get the callback before any child group's sources.
		for( LinkedListNode<AudioSourceWrapper> node = source_list_.First; node != null; node = node.Next )
		{
			callback( node.Value );
		}
		
		for( LinkedListNode<AudioGroup> node = children_.First; node != null; node = node.Next )
		{
			node.Value.EnumerateAudioSource( callback );
		}
	}
	
	/*==========================================================================================*/
	private void EnumerateAudioSource( AudioClip clip, System.Action<AudioSourceWrapper> callback )
	{
		for( LinkedListNode<AudioSourceWrapper> node = source_list_.First; node != null; node = node.Next )
		{
			if( node.Value.audio_source.clip == clip )
			{
				callback( node.Value );
			}
		}
		
		for( LinkedListNode<AudioGroup> node = children_.First; node != null; node = node.Next )
		{
			node.Value.EnumerateAudioSource( clip, callback );
		}
	}
	
	/*==========================================================================================*/
	private void EnumerateAudioSource( string clip_name, System.Action<AudioSourceWrapper> callback )
	{
		for( LinkedListNode<AudioSourceWrapper> node = source_list_.First; node != null; node = node.Next )
		{
			if( string.Compare( node.Value.audio_source.clip.name, clip_name ) == 0 )
			{
				callback( node.Value );
			}
		}
		
		for( LinkedListNode<AudioGroup> node = children_.First; node != null; node = node.Next )
		{
			node.Value.EnumerateAudioSource( clip_name, callback );
		}
	}
	
	/// <summary>
	/// Null for a root. Set only through AddChild and cleared by RemoveChild or RemoveAllChildren.
	/// </summary>
	AudioGroup parent_ = null;
	LinkedList< AudioGroup > children_ = new LinkedList< AudioGroup >();
	LinkedList< AudioSourceWrapper > source_list_ = new LinkedList< AudioSourceWrapper >();
	
	float volume_ = 1.0f;
	/// <summary>
	/// Cached product of all ancestor volumes and volume_. Children read it through parent_.
	/// </summary>
	float use_volume_ = 1.0f;
	bool volume_fading_ = false;
	float volume_fade_speed_ = 5.0f;
	float volume_fade_to_ = 1.0f;
}

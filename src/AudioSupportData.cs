using UnityEngine;

/// <summary>
/// The clips a scene plays by name through AudioSystem.PlayBgm/PlaySe/PlayVoice.
/// </summary>
public class AudioSupportData : ScriptableObject
{
	[SerializeField]
	AudioClip[] audio_clips_ = new AudioClip[0];

	public AudioClip GetAudioClipByName(string in_name)
	{
		foreach (AudioClip clip in audio_clips_) {
			if (clip != null && clip.name == in_name) {
				return clip;
			}
		}
		return null;
	}
}

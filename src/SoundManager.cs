/*
 * Plays sound effects by clip name through the required AudioSource; PlayFx plays every clip with
 * that name, and nothing if no clip matches.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour {
	
	public static SoundManager instance;
	
	public AudioClip[] clips;
	
	private void Awake()
	{
		instance = this;
	}
	
	public void PlayFx(string clipName)
	{
		foreach(AudioClip clip in clips)
		{
			if(clip.name == clipName)
			{
				audio.PlayOneShot(clip);
			}
		}
	}
}

/*
 * Plays the assigned clip, optionally on start and optionally looping, only while the game's
 * sound-effect setting is on.
 */
using UnityEngine;

public class EffectSoundCtrl : MonoBehaviour {
	
	private AudioSource audio;
	
	public bool bLoop;

	public bool bAutoPlay;

	public AudioClip clip;

	void Start () {
		
		if(bAutoPlay)
		{
			PlayAudio();
		}

	}
	

	void Update () {
	}
	
	public void PlayAudio()
	{
		if(null  == clip)
		{
			return;
		}

		SettingSys systemSetting =  CGameRoot.GetGameSystem<SettingSys>() ;
		
		if( null!= systemSetting && systemSetting.m_settingValue.m_isSoundEffectOn )
		{
			// The AudioSource is added on the first play and reused after that, so each later call
			// restarts the same source.
			if(null  == audio)
				audio = gameObject.AddComponent<AudioSource>();
			
			audio.clip = clip;
			
			audio.loop = bLoop;
			
			audio.Play();
		}
	}
}

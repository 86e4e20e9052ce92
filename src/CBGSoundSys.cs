/*
 * Plays one looping background track chosen from the game state. A handler registered with
 * CGameRoot.OnPostStateChange maps each new state to a track name, remembers it, and passes it to
 * Play. Play drives the single AudioSource added at initialisation. ToggleSound flips the mute
 * flag and, on unmuting, replays the remembered name.
 */
using UnityEngine;

public class CBGSoundSys : CGameSystem
{
	private AudioSource mAudioSource;

	public bool m_bPlaySound = true;

	/// <summary>
	/// Track for the current state, kept so that unmuting can resume it. It is empty during
	/// gameplay states, so unmuting there stays silent.
	/// </summary>
	private string m_PlaySoundName = string.Empty;

	public override void SysInitial()
	{
		base.SysInitial();
		CGameRoot.OnPostStateChange += new DGameStateChangeEventHandler(this.CGameRoot_OnPostStateChange);
		this.mAudioSource = base.gameObject.AddComponent<AudioSource>();
	}

	private void CGameRoot_OnPostStateChange(EStateType newState, EStateType oldState)
	{
		// Gameplay, loading and video states clear the track and stop playback instead of choosing
		// music.
		if (newState == EStateType.Initial || newState == EStateType.PreLoad || newState == EStateType.RhythmBeginShow || newState == EStateType.RhythmPlay || newState == EStateType.SoundBeginShow || newState == EStateType.SoundPlay || newState == EStateType.RoomRhythmPlay || newState == EStateType.SoundPlayBack || newState == EStateType.SoundGamingLearn || newState == EStateType.RhythmLearn || newState == EStateType.SoundPlayBackBeginShow || newState == EStateType.RoomPaPaPlay || newState == EStateType.PlayVideo)
		{
			this.m_PlaySoundName = string.Empty;
			this.mAudioSource.Stop();
		}
		else if (newState == EStateType.Shop)
		{
			this.m_PlaySoundName = "shop_music";
			this.Play("shop_music");
		}
		else if (newState == EStateType.RhythmSummarize || newState == EStateType.SoundSummarize || newState == EStateType.RoomRhythmSummarize || newState == EStateType.RoomPaPaSum)
		{
			this.m_PlaySoundName = "resultscore_music";
			this.Play("resultscore_music");
		}
		else
		{
			this.m_PlaySoundName = "title_music";
			this.Play("title_music");
		}
	}

	public void ToggleSound()
	{
		this.m_bPlaySound = !this.m_bPlaySound;
		if (!this.m_bPlaySound)
		{
			if (this.mAudioSource != null)
			{
				this.mAudioSource.Stop();
			}
		}
		else
		{
			this.Play(this.m_PlaySoundName);
		}
	}

	private void Play(string name)
	{
		if (!this.m_bPlaySound)
		{
			return;
		}
		if (string.IsNullOrEmpty(name))
		{
			return;
		}
		// The same clip is already loaded, so it is resumed only if stopped. A state change that
		// keeps the same track therefore does not restart it.
		if (this.mAudioSource.clip != null && this.mAudioSource.clip.name == name)
		{
			if (!this.mAudioSource.isPlaying)
			{
				this.mAudioSource.Play();
			}
			return;
		}
		// Resources.Load returns null when no asset exists at this path.
		this.mAudioSource.clip = (AudioClip)Resources.Load("Audio/SoundEffect/" + name, typeof(AudioClip));
		this.mAudioSource.loop = true;
		this.mAudioSource.time = 0f;
		this.mAudioSource.volume = 0.3f;
		this.mAudioSource.Play();
	}
}

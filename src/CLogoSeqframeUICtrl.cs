/*
 * Plays a four-second logo animation with sound. Five UISprites step through numbered frames from
 * their atlas, timed against the attached AudioSource. Start calls PlayLogoVideo, which arms
 * playback and clears the start time. On the first armed frame Update starts the audio and records
 * the time. It then picks the frame index from elapsed time. After four seconds it stops the
 * audio, disarms itself and invokes OnEndPlayLogoVideo.
 */
using System;
using UnityEngine;

public class CLogoSeqframeUICtrl : CBaseUICtrl
{
    public UISprite SpriteChinese;
    public UISprite SpriteEnglish;
    public UISprite SpriteSmallBall;
    public UISprite SpriteBottom;
    public UISprite SpriteLightning;
    public VoidDelegate OnEndPlayLogoVideo;

    public bool m_bPlayVideo;
    private float m_StartTime = 0.0f;
    void Start()
    {
        PlayLogoVideo();
    }

    public void PlayLogoVideo()
    {
        m_bPlayVideo = true;
        m_StartTime = 0.0f;
    }

    private int m_lastIndex = 0;

    /// <summary>
    /// Builds the sprite name by appending the frame number to the prefix, for example "Bottom" + 4
    /// gives "Bottom4". If the atlas has no such sprite, the sprite keeps its previous frame, so
    /// layers with fewer frames hold their last image. A found frame also activates the object and
    /// resizes it to pixel size.
    /// </summary>
    private void UpdateSprite(UISprite sprite, string strName, int Index)
    {
        string Name = strName + Index.ToString();
        if (sprite.atlas.GetSprite(Name) != null)
        {
            sprite.spriteName = Name;
            if (!sprite.gameObject.activeSelf)
            {
                sprite.gameObject.SetActive(true);
            }
            sprite.MakePixelPerfect();
        }
    }

    private float m_CurFrame = 0.0f;
    void Update()
    {
        if (m_bPlayVideo == true)
        {
            // A start time of zero means "not started yet". This guard makes the audio start and
            // the time capture happen only once per PlayLogoVideo call.
            if (!audio.isPlaying && m_StartTime == 0.0f)
            {
                audio.Play();
                m_StartTime = Time.time;
            }

            if ((Time.time - m_StartTime) <= 4.0f)
            {
                // Frames are 0.032 s apart and numbered from 1. At 0.1 s elapsed the index is 3 +
                // 1 = 4.
                int Index = (int)(((Time.time - m_StartTime) / 0.032f)) + 1;
                // Several Update calls can fall inside one 0.032 s frame. Returning early skips
                // five repeated atlas lookups.
                if (m_lastIndex == Index)
                {
                    return;
                }
                UpdateSprite(SpriteBottom, "Bottom", Index);
                UpdateSprite(SpriteChinese, "Chinese", Index);
                UpdateSprite(SpriteEnglish, "English", Index);
                UpdateSprite(SpriteLightning, "Lightning", Index);
                UpdateSprite(SpriteSmallBall, "SmallBall", Index);
                m_lastIndex = Index;
            }
            else
            {
                m_StartTime = 0.0f;
                m_bPlayVideo = false;
                audio.Stop();
                if (OnEndPlayLogoVideo != null)
                {
                    OnEndPlayLogoVideo();
                }
            }
        }

    }
}// end of class CLogoSeqframeUICtrl

/*
 * Fills the loading screen shown before a song. StartLoading picks the current song from a
 * different game system for each loading type. It resets the progress to 0%, requests the cover
 * icon asynchronously, writes the name, artist, duration and BPM, and labels the mode.
 * SetLoadingProgress updates the bar as loading advances. OnClickReturn asks the loading system to
 * go back. Start instantiates a logo effect under EffectRoot.
 */
using UnityEngine;

public class LoadingUICtrl : CBaseUICtrl
{
    public UISprite Sprite_Progress;
    public UILabel Label_Progress;
    public UITexture Texture_SongPic;
    public UILabel Label_SongName;
    public UILabel Label_Singer;
    public UILabel Label_Time;
    public UILabel Label_BPM;
    public UILabel Label_Type;
    public GameObject EffectRoot;
    public GameObject goReturn;
    public GameObject m_bpmWidget;
    public UIWidget m_nameTimeLeftAnchors;
    public UIWidget m_nameTimeCenterAnchors;
    public UIWidget m_nameAndTime;

    private GameObject Eff;
    private string EffPath = "Prefabs/Effect/eff_ui_logo_01";

    public UITexture m_texture;
    public Texture2D Rhytex;

    private int m_maxSongNameSize = 3;

    // Use this for initialization
    void Start()
    {
        string effectPath = EffPath;
        GameObject MainUIBgNode = (GameObject)Resources.Load(effectPath, typeof(GameObject));
        Eff = (GameObject)Instantiate(MainUIBgNode);

        if (Eff != null)
        {
            Eff.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            Eff.transform.parent = EffectRoot.transform;
        }
    }

    private void LoadTexture(string IconPath)
    {
        CResourceSys ResourceSys = CGameRoot.GetGameSystem<CResourceSys>();
        ResourceSys.LoadIcon(EIconPoolType.Loading, IconPath, delegate(Texture2D tex)
         {
             // The icon arrives later through a callback. By then this UI may be gone, so each
             // reference is checked before the texture is assigned.
             if(gameObject != null && Texture_SongPic!=null && Texture_SongPic.gameObject!=null && tex != null)
             Texture_SongPic.mainTexture = tex;
         }
        );
    }

    /// <summary>
    /// Keeps at most three characters and appends "...". For example, "Hello" becomes "Hel...",
    /// while names of three characters or fewer are shown whole.
    /// </summary>
    private void setSongName(string name)
    {
        Label_SongName.text = name;
        if (name.Length > m_maxSongNameSize)
        {
            Label_SongName.text = name.Substring(0, m_maxSongNameSize) + "...";
        }
    }

    public void StartLoading(CLoadingSys LoadingSys)
    {
        if (LoadingSys == null)
        {
            return;
        }
        // Missing either system exits before any label or progress change.
        CSelectSongSys SelectSongSys = CGameRoot.GetGameSystem<CSelectSongSys>();
        if (null == SelectSongSys)
        {
            return;
        }
        Song currentSong = null;

        CTrackDataLoader tracker = CGameRoot.GetGameSystem<CTrackDataLoader>();

        if (LoadingSys.LoadingType == ELoadingType.ELoadingSoundPlayBack)
        {
            currentSong = CGameRoot.GetGameSystem<CSoundPlayBack>().PlayBackSong;
        }
        else if (LoadingSys.LoadingType == ELoadingType.ELoadingRhythm || LoadingSys.LoadingType == ELoadingType.ELoadingPaPa)
        {
            currentSong = tracker.Song;
        }
        else
        {
            currentSong = CGameRoot.GetGameSystem<SelectSongSys>().CurrentSelectSong;
        }

        Sprite_Progress.fillAmount = 0.0f;
        // With fill 0 the label reads "0%".
        Label_Progress.text = Sprite_Progress.fillAmount * 100.0f + "%";

        if (currentSong != null)
        {
            LoadTexture(currentSong.CoverPath);
            setSongName(currentSong.songName);

            Label_Singer.text = currentSong.artist;

            // The song time is parsed as a whole number of seconds, so int.Parse throws on
            // non-numeric text. A value of 125 gives 2 minutes and 5 seconds.
            int totalSeconds = int.Parse(currentSong.time);
            int minute = totalSeconds / 60;
            int seconds = totalSeconds % 60;

            string secondsDivider = "\'";
            // Pads single-digit seconds, so 125 seconds is shown as 2'05".
            if (seconds < 10)
            {
                secondsDivider = "\'0";
            }

            Label_Time.text = System.Convert.ToString(minute) + secondsDivider + System.Convert.ToString(seconds) + "\"";
            Label_BPM.text = string.Format("BPM: {0}", currentSong.bpm);
        }

        // Each known type sets its Chinese mode caption. Any other type leaves Label_Type as it
        // was.
        switch (LoadingSys.LoadingType)
        {
            case ELoadingType.ELoadingRhythm:
                {
                    Label_Type.text = "闯关";
                    if (m_texture)
                    {
                        // Narrow screens such as 4:3 (1.33) keep the texture's aspect from its
                        // height. Screens at 1.5 or wider are left as configured.
                        if ((Screen.width * 1.0f / Screen.height) < 1.5f)
                        {
                            m_texture.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
                        }
                        m_texture.mainTexture = Rhytex;
                    }
                    break;
                }
            case ELoadingType.ELoadingPaPa:
                {
                    Label_Type.text = "星动";
                    break;
                }
            case ELoadingType.ELoadingSound:
                {
                    Label_Type.text = "独唱";
                    break;
                }
            case ELoadingType.ELoadingSoundPlayBack:
                {
                    Label_Type.text = "回放";
                    break;
                }
        }
    }

    public void SetLoadingProgress(float value)
    {
        Sprite_Progress.fillAmount = value;
        // Rounds to the nearest percent, so 0.456 shows "46%". The value is not clamped.
        Label_Progress.text = Mathf.RoundToInt(value * 100.0f) + "%";
    }

    public void OnClickReturn()
    {
        CLoadingSys system = CGameRoot.GetGameSystem<CLoadingSys>();
        if (null == system)
        {
            return;
        }

        system.ReturnToSelectFriend();
    }
}

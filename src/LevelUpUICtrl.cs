/*
 * Shows a level-up popup. On start it reads the player's level from PlayerSys, fills the gold and
 * diamond labels from that level's reward row, wires the reward and share buttons, and reveals the
 * level display after a delay. The reward button fades the center container out and deactivates
 * the popup when the fade ends. The share button hides itself while a photo share runs and comes
 * back if the share did not complete.
 */
using UnityEngine;
using System.Collections;

public class LevelUpUICtrl : CBaseUICtrl
{
    public UILabel lblLevel;
    public UILabel lblGold;
    public UIEventListener m_GetRewardEventListener;
    public UIEventListener m_XuanYaoEventListener;
    public GameObject cntCenter;
    public GameObject goLevel;
    public UILabel lblDiamond;
    // Use this for initialization
    void Start()
    {
        int level = (int)CGameRoot.GetGameSystem<PlayerSys>().self.level;
        lblLevel.text = level.ToString();

        // Labels whose reward is zero are hidden. If no row exists for the level, both labels keep
        // the visibility and text the prefab gave them.
        CLevelUpExpRes levelUpExpRes = CLevelUpExpRes.GetResByLevel(level);
        if (levelUpExpRes != null)
        {
            lblGold.gameObject.SetActive(levelUpExpRes.GetGold() != 0);
            lblGold.text = "+" + levelUpExpRes.GetGold().ToString();
            lblDiamond.gameObject.SetActive(levelUpExpRes.GetDiamond() != 0);
            lblDiamond.text = "+" + levelUpExpRes.GetDiamond().ToString();
        }

        m_GetRewardEventListener.onClick = OnGetRewardBtnClick;
        m_XuanYaoEventListener.onClick = (GameObject go) =>
        {
            EnterXuanYao();
        };

        StartCoroutine(StartCo());
    }

    System.Collections.IEnumerator StartCo()
    {
        // goLevel stays as the prefab set it until 1.3 seconds after Start.
        yield return new WaitForSeconds(1.3f);
        goLevel.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void EnterXuanYao()
    {
        // Hidden first so the button cannot start a second share while one is running.
        m_XuanYaoEventListener.gameObject.SetActive(false);

        CShareSys shareSys = CGameRoot.GetGameSystem<CShareSys>();

        EShareTag tag = EShareTag.NONE;
        // Only the two summary states map to a share tag; any other state shares with NONE.
        switch (CGameRoot.CurState)
        {
            case EStateType.SoundSummarize:
                tag = EShareTag.SONG_SCORE;
                break;
            case EStateType.RhythmSummarize:
                tag = EShareTag.FLOOR_SCORE;
                break;
            default:
                break;
        }

        shareSys.SharePhoto(tag, delegate() {
            // The callback may run after this popup is destroyed, so it touches the button only
            // while the controller still exists. The button comes back only when ShareDone is
            // false.
            if (!this.Destroyed)
            {
                //分享失败
                m_XuanYaoEventListener.gameObject.SetActive(!shareSys.ShareDone);    
            }             
            
        });

    }


    IEnumerator XuanYaoCo()
    {
        yield return null;
       
    }

    void OnGetRewardBtnClick(GameObject go)
    {
        float delayClose = 0f;

        {
            TweenAlpha alpha  = cntCenter.GetComponent<TweenAlpha>();
            // The tween is created only if the container lacks one, set to fade from 0 to 1 over
            // 0.5 s. PlayReverse then runs it from 1 back to 0, fading the container out.
            if (alpha == null)
            {
                alpha = cntCenter.AddComponent<TweenAlpha>();
                alpha.from = 0f;
                alpha.to = 1f;
                alpha.duration = 0.5f;
            }
            
            alpha.PlayReverse();
            delayClose = Mathf.Min(alpha.duration, delayClose);
            // The true argument makes OnFinished a one-shot callback, so it is removed after the
            // first finish and a later play of the same tween does not re-run it.
            EventDelegate.Add(alpha.onFinished, OnFinished,true);
        }


    }
    void OnFinished()
    {
        this.gameObject.SetActive(false);
    }
}

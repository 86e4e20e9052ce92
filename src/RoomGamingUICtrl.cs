/*
 * In-game HUD for a room rhythm round. Initial builds the fixed-camera and hide-scene toggles,
 * zeroes score and progress, and starts the Ready/Go sequence, which ends by hiding Mask and
 * raising OnStartCountDownFinish. One frame after Start, StartCo detaches the Right and TopLeft
 * panels from their anchors. Show time can then slide the Top, Right and TopLeft panels with their
 * TweenPositions: DoShowTimeCo reverses them and EndShowTimeCo plays them forward. Public methods
 * show countdown numbers, rounds, score, progress and rank rows. ShowWaitingOther animates a
 * waiting label and returns to the hall once a time limit passes.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 房间里面游戏进行中的UI控制器
/// </summary>

public class RoomGamingUICtrl : CBaseUICtrl
{
    /// <summary>
    /// Speed multiplier that ShowCountDown applies to the number and Go animations.
    /// </summary>
    float cCountDownSpeed = 2.5f;

    public GameObject eff_showtime_text_01;

    public GameObject Num1;
    public GameObject Num2;
    public GameObject Num3;

    public GameObject go;
    public GameObject go_glow;
    public GameObject Ready;
    /// <summary>
    /// Seconds from Ready to Go and from Go to the end of the start sequence; 0.8 gives 1.6 s in
    /// total.
    /// </summary>
    public float mCountDownSpace = 0.8f;
    public GameObject countEff;

    public GameObject RoundRoot;
    public UILabel Round;

    public RoomGamingRankUI[] RoomGamingRankUIList;

    public UILabel NameLabel;

    public UILabel Score;

    public UISprite Prog;
    public GameObject ProgEffect;
    public GameObject Mask;

    /// <summary>
    /// One rank row; UpdateRank fills row i from the player info at index i.
    /// </summary>
    [System.Serializable]
    public class RoomGamingRankUI
    {
        public UILabel NameLabel;
        public UILabel ScoreLabel;
        public GameObject goContainer;
    }

    public GameObject Tween_Top;

    public GameObject Tween_Right;

    public GameObject Tween_TopLeft;


    public VoidDelegate OnStartCountDownFinish;

    public UIButton btnFixed;
    public UIButton btnHideScene;

    public GameObject WatingOtherContainer;
    public UILabel WatingOtherLabel;

    /// <summary>
    /// Created in Initial; null until then.
    /// </summary>
    private CheckBox mCBFixed;
    private CheckBox mHideScene;

    /// <summary>
    /// Makes a UIButton act as a toggle. The first constructor shows the state by swapping the
    /// button's sprites. The second uses a child object, which takes precedence in Check and
    /// UnCheck. Both start unchecked without changing the visuals, and they replace onClick only
    /// when a UIEventListener is present.
    /// </summary>
    public class CheckBox
    {
        private UIButton mButton = null;
        private string mCheckSprite;
        private string mUnCheckSprite;
        private bool mIsCheck = false;
        private GameObject goCheck = null;//使用预设在子节点上的图片来表示checkbox的被选中状态

        public delegate void CheckEventNotify(bool bCheck);
        private CheckEventNotify mOnCheckNotify = null;
        public CheckBox(UIButton btn, string strCheckSprite, string strUnCheckSpritte, CheckEventNotify CheckNotify)
        {
            mIsCheck = false;
            mButton = btn;
            mCheckSprite = strCheckSprite;
            mUnCheckSprite = strUnCheckSpritte;
            mOnCheckNotify = CheckNotify;
            UIEventListener listener = btn.gameObject.GetComponent<UIEventListener>();
            if (listener != null)
            {
                listener.onClick = OnClick;
            }
        }

        public CheckBox(UIButton btn, CheckEventNotify CheckNotify)
        {
            mIsCheck = false;
            mButton = btn;
            // Needs a direct child named "Sprite-Check"; without it, reading gameObject on the
            // null result throws.
            goCheck = btn.transform.FindChild("Sprite-Check").gameObject;
            mOnCheckNotify = CheckNotify;
            UIEventListener listener = btn.gameObject.GetComponent<UIEventListener>();
            if (listener != null)
            {
                listener.onClick = OnClick;
            }
        }

        public bool IsCheck
        {
            get { return mIsCheck; }
        }

        private void OnClick(GameObject go)
        {
            // Each click flips the state and then applies it, so the callback always receives the
            // new value.
            mIsCheck = !mIsCheck;
            if (mIsCheck)
            {
                Check();
            }
            else
            {
                UnCheck();
            }
        }

        public void Check()
        {
            // Check and UnCheck also notify the callback when called from code, not only on
            // clicks.
            mIsCheck = true;
            if (goCheck != null)
            {
                goCheck.SetActive(true);
            }
            else if (mButton != null)
            {
                mButton.normalSprite = mCheckSprite;
                mButton.pressedSprite = mCheckSprite;
                mButton.hoverSprite = mCheckSprite;
            }

            if (mOnCheckNotify != null)
            {
                mOnCheckNotify(mIsCheck);
            }
        }

        public void UnCheck()
        {
            mIsCheck = false;
            if (goCheck != null)
            {
                goCheck.SetActive(false);
            }
            else if (mButton != null)
            {
                mButton.normalSprite = mUnCheckSprite;
                mButton.pressedSprite = mUnCheckSprite;
                mButton.hoverSprite = mUnCheckSprite;
            }

            if (mOnCheckNotify != null)
            {
                mOnCheckNotify(mIsCheck);
            }
        }

        public void SetCaption(string strCaption)
        {
            if (mButton == null)
            {
                return;
            }
            // Needs a UILabel somewhere under the button.
            UILabel label = mButton.gameObject.GetComponentInChildren<UILabel>();
            label.text = strCaption;
        }
    }

	public void Initial()
    {
        CRoomRhythmGamingSys rhythmGamingSys = CGameRoot.GetGameSystem<CRoomRhythmGamingSys>();
        // The checked state turns the fixed camera on; the hide-scene toggle inverts its state, so
        // checked hides the scene.
        mCBFixed = new CheckBox(btnFixed, (bCheck) =>
        {
            CCameraMgr mgr = CGameRoot.GetGameSystem<CCameraMgr>();
            mgr.ShowFixCamera(bCheck);
        });

        mHideScene = new CheckBox(btnHideScene, (bCheck) =>
        {
            ShowScene(!bCheck);
        }
        );

        SetScore(0);
        SetProg(0);

        // Started by name, which lets StopCoroutine with the same string stop it.
        StartCoroutine("StartCountDownCo");
    }
    public void ShowScene(bool bShow)
    {
        SceneCfg sceneCfg = SceneCfg.GetCurSceneCfg();
        if (sceneCfg != null)
        {
            sceneCfg.ShowScene(bShow);
        }
    }

    public void SetScore(int score)
    {
        Score.text = ArtFontTrans.GetStringFormNum(EArtFontType.RhythmScore, score);
    }
    public void SetProg(float prog)
    {
        // The bar's left edge is pinned at minus half the width, and its width is interpolated by
        // prog, which Mathf.Lerp clamps to 0 to 1. With width 1280 and prog 0.25, the bar sits at
        // x -640 and is 320 wide, and the effect is moved to x 320.
        float fWidth = UIRoot.GetAjustWidth();

        int nWidth = (int)Mathf.Lerp(0, fWidth, prog);

        Vector3 sca = Prog.transform.localPosition;
        sca.x = -fWidth / 2f;
        Prog.transform.localPosition = sca;
        Prog.width = nWidth;
        sca = ProgEffect.transform.localPosition;
        sca.x = nWidth;
        ProgEffect.transform.localPosition = sca;
    }

    void Awake()
    {
        // Zeroes the bar before the first frame.
        SetProg(0);
    }

    void Start()
    {
        // Fills or hides the rank rows from the current players before play starts.
        UpdateRank(null);
        StartCoroutine(StartCo());
    }

    IEnumerator StartCo()
    {
        // Waits one frame, then clears the anchors on the Right and TopLeft widgets. It sets both
        // tweens' from.x and to.x to the current x, so their horizontal position stays fixed and
        // only y and z can move.
        yield return null;

        //~右边的tween position anchor会强制Start，造成enabled设为false

        UIWidget widget = Tween_Right.GetComponent<UIWidget>();
        widget.SetAnchor(null);
        widget.UpdateAnchors();  
        TweenPosition tweenPosRight = Tween_Right.GetComponent <TweenPosition>();
        if(tweenPosRight != null)
        {
            tweenPosRight.enabled = true;  
            tweenPosRight.from.x =  Tween_Right.transform.localPosition.x;
            tweenPosRight.to.x = Tween_Right.transform.localPosition.x;     
        }

         //~Top left.
        UIWidget widgetLeft = Tween_TopLeft.GetComponent<UIWidget>();
        widgetLeft.SetAnchor(null);     
        widgetLeft.UpdateAnchors();           
        TweenPosition tweenPosLeft = Tween_TopLeft.GetComponent <TweenPosition>();
        if (tweenPosLeft != null)
        {
            tweenPosLeft.from.x = Tween_TopLeft.transform.localPosition.x;
            tweenPosLeft.to.x = Tween_TopLeft.transform.localPosition.x;
            tweenPosLeft.enabled = true;              
        }
    }


    public void ContinueCountDown()
    {
        StartCoroutine("ContinueCountDownCo");
    }

    IEnumerator StartCountDownCo()
    {
		// Ready plays with its audio, then Go, glow and audio, with mCountDownSpace between steps;
		// at the end the mask is removed and the listener is notified.
		PlayAnim(Ready);
        Ready.audio.Play();	
        yield return new WaitForSeconds(mCountDownSpace);
        PlayAnim(go);
        PlayAnim(go_glow);
        go.audio.Play();
        yield return new WaitForSeconds(mCountDownSpace);

        Mask.SetActive(false);
        if (OnStartCountDownFinish != null)
        {
            OnStartCountDownFinish();
        }
    }
    public void ShowCountDown(int num)
    {
        // Values 3, 2 and 1 show their number, which stays active until HideCountDown or
        // EndShowTime, and toggle countEff off and on so it is re-enabled for each number. 0
        // replays Go; any other value does nothing.
        if (num == 3)
        {
            Num3.SetActive(true);
            PlayAnim(Num3,cCountDownSpeed);

            countEff.SetActive(false);
            countEff.SetActive(true);
        }
        else if (num == 2)
        {
            Num2.SetActive(true);
            PlayAnim(Num2,cCountDownSpeed);
            countEff.SetActive(false);
            countEff.SetActive(true);
        }
        else if (num == 1)
        {
            Num1.SetActive(true);
            PlayAnim(Num1,cCountDownSpeed);
            countEff.SetActive(false);
            countEff.SetActive(true);
        }
        else if (num == 0)
        {
            PlayAnim(go,cCountDownSpeed);
            PlayAnim(go_glow,cCountDownSpeed);
            go.audio.Play();
        }
    }

    public void HideCountDown()
    {
        Num1.SetActive(false);
        Num2.SetActive(false);
        Num3.SetActive(false);
        countEff.SetActive(false);
        go.SetActive(false);
        go_glow.SetActive(false);
    }

    public void UpdateRank(object obj)
    {
        // The argument is ignored. Rows with no player at their index are hidden, names are
        // formatted with a limit of 6, and the local player's row gets the "myself_bg" background.
        CRoomGamingActorMgr g = CGameRoot.GetGameSystem<CRoomGamingActorMgr>();
        if (g == null)
        {
            return;
        }
        for (int i = 0; i < RoomGamingRankUIList.Length; i++)
        {
            CRoomGamingActorMgr.PlayerInfo info = CGameRoot.GetGameSystem<CRoomGamingActorMgr>().GetPlayerInfo(i);
            if (info != null)
            {
                RoomGamingRankUIList[i].goContainer.SetActive(true);
                RoomGamingRankUIList[i].NameLabel.text = CUtility.FormatPlayerName(info.mCharacter.Name, 6);
                RoomGamingRankUIList[i].ScoreLabel.text = info.RoomGameSyncInfo.iGameScore.ToString();

                UISprite sprite = RoomGamingRankUIList[i].goContainer.GetComponent<UISprite>();
                if (sprite != null)
                {
                    bool bMySelf = CGameRoot.GetGameSystem<PlayerSys>().self.id == info.PlayerId;
                    if (bMySelf)
                    {
                        sprite.spriteName = "myself_bg";
                    }
                    else
                    {
                        sprite.spriteName = "number_bg";
                    }
                }
            }
            else
            {
                RoomGamingRankUIList[i].goContainer.SetActive(false);
            }
        }
    }

    public void SetSongName(string songName)
    {
        NameLabel.text = songName;
    }

    public void EndShowTime()
    {
        StartCoroutine(EndShowTimeCo());
    }

    IEnumerator EndShowTimeCo()
    {
        //~如果通过Script出来的，Enabled的Tween需要通过设置值来控制Tween效果。
        TweenPosition tweenPos = Tween_Top.GetComponent<TweenPosition>();
        // Top plays forward from its start. Right and TopLeft start at factor 1 and play forward,
        // so they jump to their "to" position. The number and effect objects hide at once; Go and
        // glow hide 2 s later.
        tweenPos.tweenFactor = 0;
        tweenPos.PlayForward();       

        TweenPosition tweenPosRight = Tween_Right.GetComponent<TweenPosition>();
        tweenPosRight.tweenFactor = 1;
        tweenPosRight.PlayForward();       

        TweenPosition tweenPosLeft = Tween_TopLeft.GetComponent<TweenPosition>();       
        tweenPosLeft.tweenFactor = 1;
        tweenPosLeft.PlayForward();

        Num1.SetActive(false);
        Num2.SetActive(false);
        Num3.SetActive(false);
        countEff.SetActive(false);

        yield return new WaitForSeconds(2f);
        go.SetActive(false);
        go_glow.SetActive(false);
    }

    void PlayAnim(GameObject rootObj)
    {
        PlayAnim(rootObj, 1);
    }

    /// <summary>
    /// Activates the root, rewinds every state of every child Animation to time 0 at the given
    /// speed, then plays each one's default clip.
    /// </summary>
    void PlayAnim(GameObject rootObj,float speed)
    {
        rootObj.SetActive(true);
        Animation[] animations = rootObj.GetComponentsInChildren<Animation>();
        foreach (Animation anim in animations)
        {
            foreach (AnimationState state in anim)
            {
                state.time = 0;
                state.speed = speed;
            }
            anim.Play();
        }
    }

    public void StartShowTime()
    {
        StartCoroutine(DoShowTimeCo());
    }

    IEnumerator DoShowTimeCo()
    {        
        // Nothing happens when no show-time effect is assigned.
        if (eff_showtime_text_01 != null)
        {
            //~设置为true，启动效果预设Script载入，开始执行效果播放。
            eff_showtime_text_01.gameObject.SetActive(true);
            eff_showtime_text_01.audio.Play();

            //~预设里面的Script别人Anchors，显示效果预设相关anchors使得上下左右移动失效，需要分别作Script Enabled设定。
            //~先停，避免setting Anchors效果
            TweenPosition tweenPos = Tween_Top.GetComponent<TweenPosition>();
            // Each panel tween starts from factor 1 and plays in reverse, moving back toward its
            // "from" position; they stay there until EndShowTime plays them forward again.
            tweenPos.tweenFactor = 1;
            tweenPos.PlayReverse();

            TweenPosition tweenPosRight = Tween_Right.GetComponent<TweenPosition>();
            if(tweenPosRight != null)
            {
                tweenPosRight.tweenFactor = 1;
                tweenPosRight.PlayReverse();
            }
            
            //~Top left.
            TweenPosition tweenPosLeft = Tween_TopLeft.GetComponent<TweenPosition>();
            if(tweenPosLeft != null)
            {
                tweenPosLeft.tweenFactor = 1;
                tweenPosLeft.PlayReverse();
            }       

            //播放showtime两秒后关闭
            yield return new WaitForSeconds(2f);

            eff_showtime_text_01.gameObject.SetActive(false);
        }
    }

    public void ShowRound(int idx)
    {
        RoundRoot.gameObject.SetActive(true);
        //转换为艺术字体。
        Round.text = ArtFontTrans.GetStringFormNum(EArtFontType.Round, idx+1);

        countEff.SetActive(true);

        TweenScale tween = RoundRoot.GetComponent<TweenScale>();
        // The scale tween restarts from 0 each time a round is shown.
        tween.tweenFactor = 0;
        tween.PlayForward();
    }

    public void HideRound()
    {
        RoundRoot.gameObject.SetActive(false);
        countEff.SetActive(false);
    }

    public void ShowWaitingOther(object obj)
    {
        WatingOtherContainer.SetActive(true);
        // Stopping the loop first keeps two loops from running; the argument is ignored.
        StopCoroutine("ShowWaitingOtherCo");
        StartCoroutine("ShowWaitingOtherCo");
    }

    IEnumerator ShowWaitingOtherCo()
    {
		string strWaitingOther = "正在等待其他玩家完成游戏，请稍后";
        float fStart = Time.time;

        // The limit is 40 s, or 15 s with a single player.
        float fMaxWaitingTime = 40f;
        if (CGameRoot.GetGameSystem<CRoomGamingActorMgr>().GetPlayerCount() == 1)
        {
            fMaxWaitingTime = 15f;
        }

        // The label cycles through one, two and three dots every 0.4 s, so the limit is checked
        // every 1.2 s; with one player the first check past 15 s comes at about 15.6 s. After the
        // limit is passed, it switches to the hall state and shows a message box on each later
        // check for as long as the container stays active.
        while (WatingOtherContainer.activeSelf)
        {
            WatingOtherLabel.text = strWaitingOther + ".";
            yield return new WaitForSeconds(0.4f);
            WatingOtherLabel.text = strWaitingOther + "..";
            yield return new WaitForSeconds(0.4f);
            WatingOtherLabel.text = strWaitingOther + "...";
            yield return new WaitForSeconds(0.4f);

            if (Time.time - fStart > fMaxWaitingTime)
            {
                CGameRoot.SwitchToState(EStateType.RoomHallSys);
                CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "结算等待超时，您被强制返回热舞大厅。", null);
            }
        }
    }
}

/*
 * Runs the post-round summary screen. Awake hides every direct child and connects each row's
 * click, and StartCo reveals them after a delay and then plays the level-up sequence if one is
 * due. Start makes the detail panel one adjusted screen width wide and sets the slide tween target
 * to minus that width. A swipe (Update) or MoveLeft/MoveRight then slides MoveGameObject by one
 * width, hiding or showing the summary actors. mIsLeft keeps repeated swipes in the same direction
 * from doing anything. The share button hides the share container, timer and back button until the
 * share callback returns.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class CRoomSummarizeUICtrl : CBaseUICtrl
{
    /// <summary>
    /// One row of the ranking list; clicking it passes RankIndex to SummarizeItemClick, so the
    /// receiver learns which row was tapped.
    /// </summary>
    [System.Serializable]
    public class SummarizeItemInfo
    {
        public UILabel label_Name;
        public UILabel label_Score;        

        public GameObject[] goEvalList;

        public UIEventListener uiEventListener_SummarizeItem;

        public delegate void SummarizeItemClickDelegate(int Index);
        [HideInInspector]
        public SummarizeItemClickDelegate SummarizeItemClick;
        [HideInInspector]
        public int RankIndex = 0;

        public void OnItemClick(GameObject go)
        {
            // With no subscriber the click is ignored.
            if (SummarizeItemClick != null)
            {
                SummarizeItemClick(RankIndex);
            }
        }

        public void SetSelect()
        {
            // Selection only swaps the normal sprite of the row's UIButton; a row without a
            // UIButton stays as it is.
            UIButton uiButton = uiEventListener_SummarizeItem.gameObject.GetComponent<UIButton>();
            if(uiButton != null)
            {
                uiButton.normalSprite = "frame_press";
            }
        }

        public void UnSelect()
        {
            UIButton uiButton = uiEventListener_SummarizeItem.gameObject.GetComponent<UIButton>();
            if (uiButton != null)
            {
                uiButton.normalSprite = "frame_normal";
            }
        }

        public void SetEval(int nEval)
        {
            // Only the element whose index equals nEval is shown; for example, nEval 2 activates
            // element 2 and hides the rest, and a negative or too-large value hides all of them.
            for (int i = 0; i < goEvalList.Length; ++i)
            {                
                goEvalList[i].SetActive(nEval == i);
            }
        }
    }

    [System.Serializable]
    public class SummarizeDetails
    {
        public UILabel label_Name;
        public UILabel label_Score;
        public UILabel label_SongName;
        public UILabel label_SongShakelight;

        public UITexture uiTexture_Album;

        public UILabel label_SkillScore;
        public UILabel label_Amazing;
        public UILabel label_Perfect;
        public UILabel label_Greate;
        public UILabel label_Miss;

        public UISprite sprite_Rank;

        public GameObject[] EvalList;

        public UILabel label_Exp;

        public UILabel label_Vip;

        public void SetEval(int nEval)
        {
            for (int i = 0; i < EvalList.Length; ++i)
            {
                EvalList[i].SetActive(i == nEval);
            }
        }

        public void SetRank(int nIndex)
        {
            // Turns the zero-based rank into a one-based sprite name: index 0 selects sprite "1",
            // index 2 selects "3".
            nIndex += 1;
            sprite_Rank.spriteName = nIndex.ToString();
        }
    }

    public UILabel label_SongName;
    public UILabel label_SongShakelight;
    public UITexture uiTexture_Album;
    public UILabel label_LeftTime;

    public SummarizeItemInfo[] summarizeList;
    public SummarizeDetails summarizeDetails;

    public UIEventListener uiEventListener_XuanYao;
    public UIEventListener uiEventListener_MoveLeft;

    public GameObject MoveGameObject;
    public GameObject DetailContainer;
    public GameObject XuamYaoContainer;

    public UIButton button_Back;

    private int mSumType = 0;
    /// <summary>
    /// True after the slide tween has played forward; guards MoveLeft and MoveRight.
    /// </summary>
    private bool mIsLeft = false;

    public float mWaitForEndShowTime = 5f;  //显示showtime后等待一段时间再显示排名



    private SceneCfg m_SceneCfg;
    void Start()
    {
        float a = UIRoot.GetAjustWidth();        
        // With an adjusted width of 1280, the detail container sits at x 640 and is 1280 wide, and
        // the tween goes to x -1280, so playing forward shifts the content by exactly one screen.
        DetailContainer.transform.localPosition = new Vector3(a/2f,
                                                              DetailContainer.transform.localPosition.y,
                                                              DetailContainer.transform.localPosition.z);
        TweenPosition tp = MoveGameObject.GetComponent<TweenPosition>();
        DetailContainer.GetComponent<UIWidget>().width = (int)a;
        tp.to.x = -a;

        uiEventListener_XuanYao.onClick = (GameObject go) =>
        {
            EnterXuanYao();
        };
    }

    private void EnterXuanYao()
    {
        XuamYaoContainer.SetActive(false);
        label_LeftTime.gameObject.SetActive(false);
        button_Back.gameObject.SetActive(false);
        CShareSys share = CGameRoot.GetGameSystem<CShareSys>();
        EShareTag tag = EShareTag.ROOM_SUM;
        // The callback may run after this controller is destroyed, so it returns early in that
        // case; the share container stays hidden once ShareDone is true.
        share.SharePhoto(tag, delegate()
        {
            if (Destroyed)
                return;
            XuamYaoContainer.SetActive(!share.ShareDone);
            button_Back.gameObject.SetActive(true);
            label_LeftTime.gameObject.SetActive(true);
        });
    }

    IEnumerator ShowLevelUpCo()
    {
        // Runs only when the player's bLevelUp is set. It hides the summary UI and all actors and
        // waits for the level-up sequence to finish. It then restores them and clears the flag, so
        // the sequence plays once.
        if (CGameRoot.GetGameSystem<PlayerSys>().self.bLevelUp)
        {
            MoveGameObject.SetActive(false);
            DetailContainer.SetActive(false);
            XuamYaoContainer.SetActive(false);
            button_Back.gameObject.SetActive(false);
            CGameRoot.GetGameSystem<CActorSys>().HideALLPlayer();
            Debug.LogError("show level up");
            yield return StartCoroutine(CUtility.ShowLevelUpCo());
            CGameRoot.GetGameSystem<CActorSys>().ShowAllPlayer();
            button_Back.gameObject.SetActive(true);
            MoveGameObject.SetActive(true);
            DetailContainer.SetActive(true);
            XuamYaoContainer.SetActive(true);
            CGameRoot.GetGameSystem<PlayerSys>().self.bLevelUp = false;
        }       
    }

    protected override void OnDestroy()
    {
        // Ends any active share before base cleanup; the null check covers the case where no share
        // system is present.
        CShareSys share = CGameRoot.GetGameSystem<CShareSys>();
        if(share != null)
        {
            share.FinishShare();
        }
        base.OnDestroy();

    }

    void Update()
    {
        for (int i = 0; i < TouchSimulator.TouchesLen; i++)
        {
            // A touch counts only on the frame it ends. Its start-to-end vector must be longer
            // than 100 and within 45 degrees of horizontal. For example, delta (-150, 40) is about
            // 155 long and about 15 degrees from left, so it calls MoveLeft.
            if (TouchSimulator.Touches[i].phase == TouchPhase.Ended)
            {
                Vector3 delta = TouchSimulator.Touches[i].position - TouchSimulator.Touches[i].startPosition;
                float angleLeft = Vector3.Angle(delta, Vector3.left);
                float angleRight = Vector3.Angle(delta, Vector3.right);
                if (delta.magnitude > 100f)
                {
                    if (angleLeft < 45f)
                    {
                        MoveLeft();
                    }
                    else if (angleRight < 45f)
                    {
                        MoveRight();
                    }
                }
            }
        }
    }

    public IEnumerator StartCo()
    {
        // The children hidden in Awake stay hidden for this many seconds. After they are
        // activated, one frame passes before the level-up check.
        yield return new WaitForSeconds(mWaitForEndShowTime);
        for (int i = 0; i < myTrasform.childCount; i++)
        {
            myTrasform.GetChild(i).gameObject.SetActive(true);
        }
        yield return null;

        yield return StartCoroutine(ShowLevelUpCo());
    }

    private Transform myTrasform;

    void Awake()
    {
        // Cached here because StartCo and Awake both walk its children.
        myTrasform = transform;

        m_SceneCfg = SceneCfg.GetCurSceneCfg();

        for (int i = 0; i < myTrasform.childCount; i++)
        {
            //~初始化Showtime后面模型的显示状态。
            myTrasform.GetChild(i).gameObject.SetActive(false);
        }

        // Every row must have a listener assigned, or this throws.
        for (int i = 0; i < summarizeList.Length; ++i)
        {
            summarizeList[i].uiEventListener_SummarizeItem.onClick = summarizeList[i].OnItemClick;
        }
    }

    public void SetIsRhythmGamingSum()
    {
        mSumType = 0;

    }

    public void MoveLeft()
    {
        if (mIsLeft)
        {
            return;
        }

        // The flag flips before the tween lookup, so it changes even when MoveGameObject has no
        // TweenPosition.
        mIsLeft = true;
        TweenPosition tp = MoveGameObject.GetComponent<TweenPosition>();

        if (tp == null)
        {
            return;
        }

        CSumActorSys mgr = CGameRoot.GetGameSystem<CSumActorSys>();
        mgr.HidePlayer();
        tp.PlayForward();
    }

    public void MoveRight()
    {
        if (!mIsLeft)
        {
            return;
        }

        // Mirror of MoveLeft: the summary actors are shown again and the tween plays back to its
        // start.
        mIsLeft = false;
        TweenPosition tp = MoveGameObject.GetComponent<TweenPosition>();

        if (tp == null)
        {
            return;
        }

        CSumActorSys mgr = CGameRoot.GetGameSystem<CSumActorSys>();
        mgr.ShowPlayer();
        tp.PlayReverse();
    }
}

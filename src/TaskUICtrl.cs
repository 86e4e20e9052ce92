/*
 * Drives the reward reveal of the task window. playAwardTween picks the scale and alpha tween pair
 * for one, two or three rewards and plays it forward to open or in reverse to close. While a
 * reveal is showing, a mouse press in Update starts the close, but only if a caller has assigned
 * myDelegate. The finish handlers then call myDelegate, tweenScaleFinish only after a close, so
 * the caller learns when the reveal is done.
 */
using UnityEngine;
using System;
using System.Security;

public class TaskUICtrl : CBaseUICtrl {

    public UISprite taskPanel;
    public UIButton mButtonClose; // 关闭UI按钮

    public UILabel mTaskNpcName; // Npc的名字
    public UILabel mTaskDesc;// Npc的说话内容
    public UILabel mOverMoney; // 任务完成时获得的金币奖励

    // 主界面三个按钮
    public UIButton mButtonRefresh; // 刷新按钮
    public UILabel mTaskTargetDesc; // 刷新按钮下面任务的目标描述
    public UILabel mTaskTargetDesc2;// 任务的目标描述 这个在完成任务时会显示，和mTaskTargetDesc切换
    public UIButton mTaskOver; // 任务完成按钮
    public UIButton mTaskGo; // 点击切换到指定位置按钮 包括点击合成按钮

    public UIButton mButtonSum; //合成按钮

    // 下面的下标是从左数算的，三个是服务器确定的，
    public UITexture[] mTextureAward; // 完成任务时获得的物品图样
    public UILabel[] mLabelAward; // 完成任务时获得的物品个数
    public UISprite[] mSpriteAward; // 关联完成任务时获得的物品图样
 
    public UITexture mTextureNpc; // Npc的图样

    public UISprite mGuizuIcon; // 当前品阶 图样
    public UILabel mGuizuLabel; // 当前品阶 文本
    public UISprite[] mSpriteStarBg; // 当前品阶 背景框(星星)
    public UISprite[] mSpriteStar; // 当前品阶 星星真实显示的数量(star是亮星bg是暗星)

    public UILabel mRewardLabel; // 合成奖励数 ("奖励"文本)

    public GameObject m_awardShowPanel;
    public GameObject m_awardOneGO;
    public GameObject m_awardTwoGO;
    public GameObject m_awardThreeGO;

    public TweenScale m_awardOneTweenScale;
    public TweenAlpha m_awardOneTweenAplha;
    public TweenScale m_awardTwoTweenScale;
    public TweenAlpha m_awardTwoTweenAplha;
    public TweenScale m_awardThreeTweenScale;
    public TweenAlpha m_awardThreeTweenAplha;
     
    public GameObject m_showAwardEffect;
    public GameObject m_showAwardTips;

    /// <summary>
    /// Public flag that this component only stores.
    /// </summary>
    public bool m_closeTaskSys = false;

    /// <summary>
    /// Set true when a closing tween starts. tweenScaleFinish reports only then, so the opening
    /// tween's finish does not fire myDelegate.
    /// </summary>
    private bool m_closeAwardShowFinish = false;
    /// <summary>
    /// True from an open until the next close; Update checks it so a click only closes a reveal
    /// that is showing.
    /// </summary>
    private bool m_bShowAward = false;
    /// <summary>
    /// Last reward count passed in, kept so Update closes the same tween pair that was opened.
    /// </summary>
    private int m_awardCount = 0;

    /// <summary>
    /// Excluded from serialization, so the callback is only ever set at runtime.
    /// </summary>
    [NonSerialized]
    public VoidDelegate myDelegate;

    /// <summary>
    /// Calls myDelegate only when the last tween played was a close; after an open it does nothing.
    /// </summary>
    public void tweenScaleFinish()
    {
        if (m_closeAwardShowFinish)
        {
            if (myDelegate != null)
            {
                myDelegate();
            }
        }
    }

    /// <summary>
    /// Unlike tweenScaleFinish, calls myDelegate every time it runs, whatever the open or close
    /// state.
    /// </summary>
    public void tweenPositionFinish()
    {
        if (myDelegate != null)
        {
            myDelegate();
        }
    }

    public void playFinishShowAwardTween(int awardCount)
    {
        playAwardTween(1, awardCount);
    }

    // 播放tweenScale动画
    // tweenIndex == 0 forward
    // tweenIndex == 1 reverse
    public void playAwardTween(int tweenIndex, int awardCount)
    {
        // The count is stored before it is validated. A count such as 0 or 4 is still recorded
        // even though the method then logs and returns without playing.
        if (m_awardCount != awardCount)
        {
            m_awardCount = awardCount;
        }

        TweenScale tweenScale;
        TweenAlpha tweenAlpha;
        
        if (awardCount == 1)
        {
            tweenScale = m_awardOneTweenScale;
            tweenAlpha = m_awardOneTweenAplha;
        }
        else if (awardCount == 2)
        {
            tweenScale = m_awardTwoTweenScale;
            tweenAlpha = m_awardTwoTweenAplha;
        }
        else if (awardCount == 3)
        {
            tweenScale = m_awardThreeTweenScale;
            tweenAlpha = m_awardThreeTweenAplha;
        }
        else
        {
            Debug.Log("[playAwardTween] lotteryCount error");
            return;
        }



        // Any tweenIndex other than 0 is treated as reverse, not only 1.
        if (tweenIndex == 0)
        {
            m_closeAwardShowFinish = false;
            m_bShowAward = true;
            tweenScale.PlayForward();
            tweenAlpha.PlayForward();
        }
        else
        {
            m_closeAwardShowFinish = true;
            m_bShowAward = false;
            tweenScale.PlayReverse();
            tweenAlpha.PlayReverse();
        }
    }


    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Closes only when a callback is assigned and a reveal is open. For example, after
        // playAwardTween(0, 2) the first left click calls playAwardTween(1, 2), which clears
        // m_bShowAward, so later clicks do nothing until the next open.
        if (Input.GetMouseButtonDown(0))
        {
            if (myDelegate != null)
            {
                if (m_bShowAward == true)
                {
                    playFinishShowAwardTween(m_awardCount);
                }
            }
        }
    }
}

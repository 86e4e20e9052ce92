/*
 * Holds the inspector-assigned widgets of one task list entry and lets other code show or hide
 * them together through SetVisible. mID is a public number that this component only stores.
 */
using UnityEngine;

public class TaskItemCtrl : MonoBehaviour
{
    public int mID;

    public UIImageButton mButtonSum;//合成按钮
    public UILabel mLabelName;//合成象名字
    public UILabel mLabelReward;//奖励文本
    public UISprite mSpriteDia;//金币图象
    public UISprite mSpriteTili;//钻石图象
    public UISprite mSpriteMoney;//令牌图象 //其实是金馆图象
    public UISprite mSpriteOver;//全部完成图象

    public UILabel mLabelTitle;//合成文本

    public UILabel[] mLabelDesc;//description
    public UILabel mLabelSumLabel;//合成碎片个数

    public UILabel mLabelFresh;//刷新文本
    public UISprite mSpriteMoneyFresh;//令牌图象

    public UIEventListener mButtonSumListener;//合成按钮事件

    public UIImageButton mRefresh;//刷新按钮
    public UIEventListener mButtonRefreshListener;//刷新按钮事件

    public UISlider mSlider;//进度条
    public UISprite mSliderSprite;//进度条sprite

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Sets every listed widget's GameObject to the same state. mLabelFresh is the only reference
    /// checked for null, so it may be left unassigned; every other field used here, and every
    /// mLabelDesc element, must be set. mRefresh, mSpriteMoneyFresh and the event listeners are not
    /// touched.
    /// </summary>
    public void SetVisible(bool visible)
    {
        mButtonSum.gameObject.SetActive(visible);
        mLabelName.gameObject.SetActive(visible);
        mLabelReward.gameObject.SetActive(visible);
        mSpriteDia.gameObject.SetActive(visible);
        mSpriteTili.gameObject.SetActive(visible);
        mSpriteMoney.gameObject.SetActive(visible);
        mSpriteOver.gameObject.SetActive(visible);

        mLabelTitle.gameObject.SetActive(visible);

        for (int i = 0; i < mLabelDesc.Length; ++i)
            mLabelDesc[i].gameObject.SetActive(visible);

        mLabelSumLabel.gameObject.SetActive(visible);

        if (mLabelFresh != null)
            mLabelFresh.gameObject.SetActive(visible);

        mSlider.gameObject.SetActive(visible);
        mSliderSprite.gameObject.SetActive(visible);
    }
}

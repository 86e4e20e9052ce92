/*
 * Attribute training screen, made of a row of course slots with a selection highlight, a panel
 * describing the selected course, a scrolling list of attribute rows built from a prefab, and
 * bound gold and diamond labels. Button handlers only forward to CAttrTrainingSys or BuyTokenSys.
 * The public setters fill the panel and list from course data. ShowTrainEffect plays a timed
 * coroutine that flies an effect from a course slot to a target point.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using ResTable;
using csproto;

public class CAttrTrainUICtrl : CBaseUICtrl
{
    /// <summary>
    /// Resources path of the row prefab, loaded again on every AddAttrItem call.
    /// </summary>
    private const string cItemPrefab = "UI/Attrbute/AttrTrainItem";

    public CAttrTrainClassCtrl[] mClassItems;

    public FixCountTableCtrl mAddAttrList;
    public GameObject[] mAddAttrs;

    public UILabel mSkillDesc;

    public UILabel mLabelLearned;
    public GameObject mBtnLearn;

    public UILabel mLabelTodayCnt;

    public UILabel mLabelRefreshCost;
    public UILabel mLabelTrainCost;

    public UILabel mLabelGold;
    public UILabel mLabelDiamond;

    // 属性列表
    public UITable mAttrItemGrid;
    public UIPanel mAttrItemScrollView;

    /// <summary>
    /// Rows created by AddAttrItem, in creation order. ClearAttrItems destroys them and empties the
    /// list.
    /// </summary>
    private List<CAttrTrainItemCtrl> mItems = new List<CAttrTrainItemCtrl>();

    public UILabel mClassName;

    /// <summary>
    /// Timings for ShowTrainEffectCo, in seconds. Time1 is the wait before the flight and Time2 the
    /// flight length. Time4 is how long before the flight ends the second effect appears, and Time3
    /// is how long it stays after that.
    /// </summary>
    public float mTrainEffectTime1 = 0.5f;
    public float mTrainEffectTime2 = 0.5f;
    public float mTrainEffectTime3 = 0.5f;
    public float mTrainEffectTime4 = 0.05f;
    public GameObject mTrainEffect;
    public GameObject mTrainEffect2;
    public GameObject mTargetPos;
    /// <summary>
    /// Added to the target's y in the effect parent's local space, which moves where the flight
    /// ends.
    /// </summary>
    public float mTrainEffectDeltaPosY;

    /// <summary>
    /// Gold and diamond labels are bound here and unbound in OnDestroy.
    /// </summary>
    void Start()
    {
        LabelDataBinding.Instance.Attach(LabelDataBinding.DataType.Gold, mLabelGold);
        LabelDataBinding.Instance.Attach(LabelDataBinding.DataType.Diamond, mLabelDiamond);
    }

    /// <summary>
    /// Undoes the two bindings made in Start before the base cleanup runs.
    /// </summary>
    protected override void OnDestroy()
    {
        LabelDataBinding.Instance.Detach(LabelDataBinding.DataType.Gold, mLabelGold);
        LabelDataBinding.Instance.Detach(LabelDataBinding.DataType.Diamond, mLabelDiamond);
        base.OnDestroy();
    }

    public void OnBackClick()
    {
        CGameRoot.SwitchToState(EStateType.AttrInfo);
    }

    public List<CAttrTrainItemCtrl> Items
    {
        get { return mItems; }
    }

    /// <summary>
    /// Highlights only the slot equal to ctrl and clears all the others; if ctrl matches none,
    /// every highlight is cleared. Only when fromUI is true is the slot's index also passed to the
    /// training system.
    /// </summary>
    public void SelectCource(CAttrTrainClassCtrl ctrl, bool fromUI)
    {
        CAttrTrainingSys attrTrain = CGameRoot.GetGameSystem<CAttrTrainingSys>();

        for (int i = 0; i < mClassItems.Length; ++i)
        {
            if (mClassItems[i] == ctrl)
            {
                mClassItems[i].mSelectBg.gameObject.SetActive(true);

                if (fromUI)
                {
                    attrTrain.SelectCource(i);
                }        
            }
            else
            {
                mClassItems[i].mSelectBg.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Puts the panel in its learned state: the learn button, description and attribute icons are
    /// hidden and the learned label is shown.
    /// </summary>
    public void CourceLearned()
    {
        mBtnLearn.SetActive(false);
        mSkillDesc.text = string.Empty;

        for (int i = 0; i < mAddAttrs.Length; ++i)
        {
            mAddAttrs[i].SetActive(false);
        }

        mLabelLearned.gameObject.SetActive(true);
    }

    public void SetSelectCourse(CSCourseData selectCourse)
    {
        // The learned label is hidden for every selection, including null.
        mLabelLearned.gameObject.SetActive(false);

        if (selectCourse == null)
        {
            // 清空技术选择栏
            for (int i = 0; i < mAddAttrs.Length; ++i)
            {
                mAddAttrs[i].SetActive(false);
            }

            mSkillDesc.text = string.Empty;
            mLabelTrainCost.text = string.Empty;

            mBtnLearn.SetActive(false);

            mClassName.text = string.Empty;
        }
        else
        {
            mBtnLearn.SetActive(true);

            // 设置技术改变的属性的icon和数值
            for (int i = 0; i < selectCourse.szAttrList.Length; ++i)
            {
                byte attrType = selectCourse.szAttrList[i];
                byte addValue = selectCourse.szValueList[i];

                if (attrType > 0)
                {
                    mAddAttrs[i].SetActive(true);
                    mAddAttrs[i].GetComponent<UISprite>().spriteName = CAttrTrainingSys.cIconName[attrType];
                    mAddAttrs[i].transform.GetChild(0).GetComponent<UILabel>().text = string.Format("+{0}", addValue);
                }
                else
                {
                    mAddAttrs[i].SetActive(false);
                }
            }

            // Lays the icons out again after their active states changed above.
            mAddAttrList.UpdateLayout();

            ResSkillAttrCourse res = CGameSystem.RecordSys.GetRecord<ResSkillAttrCourse>(
                (int)CRecordMgrSys.cIdxSkillAttrCourse, selectCourse.bNameResID);
            // Without a record, the description and class name keep their previous text.
            if (res != null)
            {
                mSkillDesc.text = CUtility.TdrBytesToString(res.szDesc);
                mClassName.text = CUtility.TdrBytesToString(res.szName);
            }

            mLabelTrainCost.text = string.Format("{0}", selectCourse.dwLearnCost);
        }
    }

    public void SetInfo(ushort haveLearn, ushort maxLearn, uint refreshCost, uint addLearnCost)
    {
        // Shows today's count as "have/max", for example 3/5, and the refresh cost after a "×"
        // sign.
        mLabelTodayCnt.text = string.Format("今日学习次数： {0}/{1}", haveLearn, maxLearn);
        mLabelRefreshCost.text = string.Format("×{0}", refreshCost);
    }

    public void ClickItemUpgrade(CAttrTrainItemCtrl itemCtrl)
    {
        // Forwards only when itemCtrl is one of this screen's rows, passing its mAttrID, and stops
        // at the first match.
        for (int i = 0; i < mItems.Count; ++i)
        {
            if (mItems[i] == itemCtrl)
            {
                CAttrTrainingSys attrTrain = CGameRoot.GetGameSystem<CAttrTrainingSys>();
                attrTrain.ClickItemUpgrade(itemCtrl.mAttrID);

                break;
            }
        }
    }

    void ClickRefreshCourse()
    {
        CAttrTrainingSys attrTrain = CGameRoot.GetGameSystem<CAttrTrainingSys>();
        attrTrain.RefreshCourse();
    }

    void ClickLearnCourse()
    {
        CAttrTrainingSys attrTrain = CGameRoot.GetGameSystem<CAttrTrainingSys>();
        attrTrain.LearnCourse();
    }

    // 添加属性
    public CAttrTrainItemCtrl AddAttrItem()
    {
        GameObject clone = Instantiate(Resources.Load(cItemPrefab)) as GameObject;

        CAttrTrainItemCtrl itemCtrl = clone.GetComponent<CAttrTrainItemCtrl>();
        // The back-reference lets the row's upgrade click reach ClickItemUpgrade.
        itemCtrl.mAttrTrainCtrl = this;

        clone.transform.parent = mAttrItemGrid.transform;
        clone.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        UISprite sprite = clone.GetComponent<UISprite>();
        // Each row is as wide as the scroll view's visible area. Its local x is set to 0 while the
        // prefab's y and z are kept.
        sprite.width = (int)mAttrItemScrollView.GetViewSize().x;

        Vector3 orgPos = clone.transform.localPosition;
        clone.transform.localPosition = new Vector3(0, orgPos.y, orgPos.z);

        mItems.Add(itemCtrl);

        return itemCtrl;
    }

    // 清理属性
    public void ClearAttrItems()
    {
        for (int i = 0; i < mItems.Count; ++i)
        {
            // DestroyImmediate removes rows in this frame rather than at frame end, so rows added
            // right after are the only children left under the table.
            DestroyImmediate(mItems[i].gameObject);
            mItems[i].mAttrTrainCtrl = null;
        }

        mItems.Clear();
    }

    void ClickGold()
    {
        BuyTokenSys buyTokenSys = CGameRoot.GetGameSystem<BuyTokenSys>();
        buyTokenSys.Show(ETokenType.BuyGold);
    }

    void ClickDiamond()
    {
        BuyTokenSys buyTokenSys = CGameRoot.GetGameSystem<BuyTokenSys>();
        buyTokenSys.Show(ETokenType.BuyDiamond);
    }

    public void Reposition()
    {
        mAttrItemGrid.Reposition();
        // Scales the second effect by the scroll view size relative to 468×460. For example, a
        // 936×460 view gives a scale of (2, 1, 1).
        mTrainEffect2.transform.localScale = new Vector3(mAttrItemScrollView.width / 468.0f, mAttrItemScrollView.height / 460.0f, 1);
    }

    public void ShowTrainEffect(int classIdx)
    {
        StartCoroutine(ShowTrainEffectCo(classIdx));
    }

    /// <summary>
    /// With the default timings, the effect shows at the slot and starts flying at 0.5 s. The
    /// second effect appears at 0.95 s, the first hides at 1.0 s, and the second hides at 1.5 s.
    /// </summary>
    IEnumerator ShowTrainEffectCo(int classIdx)
    {
        // An index outside the slot array ends the coroutine before anything is shown.
        if (classIdx < 0 || classIdx >= mClassItems.Length)
        {
            yield break;
        }

        GameObject effect = mTrainEffect;

        // Both points are converted into the effect parent's local space because the effect is
        // placed and tweened by localPosition.
        Vector3 classItemPos = effect.transform.parent.InverseTransformPoint(mClassItems[classIdx].transform.position);
        Vector3 targetPos = effect.transform.parent.InverseTransformPoint(mTargetPos.transform.position);
        targetPos.y += mTrainEffectDeltaPosY;

        effect.SetActive(true);
        effect.transform.localPosition = classItemPos;

        EffectSoundCtrl audioSource = GetComponent<EffectSoundCtrl>();
        if (audioSource != null)
        {
            audioSource.PlayAudio();
        }

        yield return new WaitForSeconds(mTrainEffectTime1);

        TweenPosition tween = effect.GetComponent<TweenPosition>();
        tween.from = effect.transform.localPosition;
        tween.to = targetPos;
        tween.duration = mTrainEffectTime2;
        // Resetting the factor makes a repeated run play the whole flight from the start.
        tween.tweenFactor = 0;
        tween.PlayForward();

        yield return new WaitForSeconds(mTrainEffectTime2 - mTrainEffectTime4);

        mTrainEffect2.SetActive(true);

        yield return new WaitForSeconds(mTrainEffectTime4);
        effect.SetActive(false);
        mTrainEffect2.SetActive(true);

        yield return new WaitForSeconds(mTrainEffectTime3); // 修炼成功特效的时间
        mTrainEffect2.SetActive(false);
    }
}

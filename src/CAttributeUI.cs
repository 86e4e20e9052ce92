/*
 * Two classes for the attribute info screen. CAttrInfoItemCtrl draws one attribute row with its
 * stars. CAttrInfoUICtrl owns the screen: it builds rows from a prefab, slides the left panel with
 * a two-state tween, and opens training only when attribute data exists.
 */
using System.Collections.Generic;
using UnityEngine;
using ResTable;

public class CAttrInfoItemCtrl : MonoBehaviour
{
    [System.NonSerialized]
    public CAttrInfoUICtrl mAttrInfoCtrl;

    public UISprite mIcon;
    public UILabel mName;
    public UILabel mLevel;
    public UILabel mCondi;
    public UISprite[] mStars;

    /// <summary>
    /// Stars from maxRank up are hidden. Shown stars below rank take "star02" with their first
    /// child on, and the others take "star01" with it off. For example, rank 2 and maxRank 4 gives
    /// two set stars and two unset ones.
    /// </summary>
    public void SetRank(int rank, int maxRank)
    {
        for (int i = 0; i < mStars.Length; ++i)
        {
            if (i < maxRank)
            {
                mStars[i].gameObject.SetActive(true);

                if (i < rank)
                {
                    mStars[i].spriteName = "star02";
                    mStars[i].transform.GetChild(0).gameObject.SetActive(true);
                }
                else
                {
                    mStars[i].spriteName = "star01";
                    mStars[i].transform.GetChild(0).gameObject.SetActive(false);
                }
            }
            else
            {
                mStars[i].gameObject.SetActive(false);
            }
        }
    }
}

public class CAttrInfoUICtrl : CBaseUICtrl
{
    public const string cItemPrefabPath = "UI/Attrbute/AttrInfoItem";

    public UIWidget mLeftPannel;

    public TweenPosition mTweenMove;
    public UIGrid mItemGrid;

    public GameObject mBtnLeft;
    public GameObject mBtnRight;

    public UILabel mLabelRenQi;
    public UILabel mLabelCaiFu;
    public UILabel mLabelMeiLi;

    private List<CAttrInfoItemCtrl> mItems = new List<CAttrInfoItemCtrl>();

    public void OnBackClick()
    {
        CGameRoot.SwitchToState(EStateType.MainPage);
    }

    void OnTrainingClick()
    {
        CAttrInfoSys attrInfo = CGameRoot.GetGameSystem<CAttrInfoSys>();

        // When CAttrInfoSys has no attribute data, a notice box appears instead of a switch to the
        // training state.
        if (attrInfo.AttrDatas.Count <= 0)
        {
            MessageBoxSys msgBox = CGameRoot.GetGameSystem<MessageBoxSys>();
            msgBox.ShowOK("提示", "您暂未有能力解锁，无法使用训练功能。", null);
        }
        else
        {
            CGameRoot.SwitchToState(EStateType.AttrTraining);
        }
    }

    void OnMoveLeft()
    {
        // The arrow buttons swap visibility, so only the direction the panel can still move in is
        // offered. Start sets the buttons for the unmoved position.
        mTweenMove.PlayReverse();
        mBtnLeft.SetActive(false);
        mBtnRight.SetActive(true);
    }

    void OnMoveRight()
    {
        mTweenMove.PlayForward();
        mBtnLeft.SetActive(true);
        mBtnRight.SetActive(false);
    }

    void Start()
    {
        mBtnLeft.SetActive(false);
        mBtnRight.SetActive(true);
    }

    public CAttrInfoItemCtrl AddItem()
    {
        // Each call loads and instantiates the prefab, puts it under the grid at unit scale, links
        // it back here and records it in mItems.
        GameObject clone = Instantiate(Resources.Load(cItemPrefabPath)) as GameObject;

        CAttrInfoItemCtrl itemCtrl = clone.GetComponent<CAttrInfoItemCtrl>();
        itemCtrl.mAttrInfoCtrl = this;

        clone.transform.parent = mItemGrid.transform;
        clone.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

        UISprite sprite = clone.GetComponent<UISprite>();

        mItems.Add(itemCtrl);

        return itemCtrl;
    }

    public void ClearItems()
    {
        for (int i = 0; i < mItems.Count; ++i)
        {
            // Rows are destroyed within this frame and the list is emptied, so AddItem can rebuild
            // straight away.
            DestroyImmediate(mItems[i].gameObject);
            mItems[i].mAttrInfoCtrl = null;
        }

        mItems.Clear();
    }
}

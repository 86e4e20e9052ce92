/*
 * One attribute row in the training list. It folds and unfolds its detail text with a height
 * tween, shows its rank as stars, and reports upgrade clicks to the owning CAttrTrainUICtrl.
 */
using UnityEngine;
using ResTable;

public class CAttrTrainItemCtrl : MonoBehaviour
{
    public UILabel mLabelLv;
    public UISlider mProg;
    public UILabel mLabelDetail;
    public UISprite[] mStars;
    public UIButton mBtnUpgrade;

    public UISprite mIcon;
    public UILabel mName;
    public UILabel mProgText;

    public GameObject mLevelUpNotify;

    public TweenHeight mTweenHeight;

    public CAttrTrainUICtrl mAttrTrainCtrl;

    [System.NonSerialized]
    public int mAttrID;

    /// <summary>
    /// Rows start folded. The Fold setter and clicks keep this flag, the tween direction and the
    /// detail label's visibility in step.
    /// </summary>
    private bool mFold = true;

    public bool Fold
    {
        set
        {
            if (value)
            {
                mTweenHeight.PlayReverse();
                mLabelDetail.gameObject.SetActive(false);
                mFold = true;
            }
            else
            {
                mTweenHeight.PlayForward();
                mLabelDetail.gameObject.SetActive(true);
                mFold = false;
            }
        }
        get
        {
            return mFold;
        }
    }

    /// <summary>
    /// Flips the current state the same way the Fold setter does.
    /// </summary>
    void OnClickItem()
    {
        if (mFold)
        {
            mTweenHeight.PlayForward();
            mLabelDetail.gameObject.SetActive(true);
            mFold = false;
        }
        else
        {
            mTweenHeight.PlayReverse();
            mLabelDetail.gameObject.SetActive(false);
            mFold = true;
        }
    }

    /// <summary>
    /// Stars at index maxRank and above are hidden. Shown stars below rank take "star02" with their
    /// first child on, and the rest take "star01" with it off. For example, rank 1 and maxRank 3 on
    /// five stars gives star 0 set, stars 1 and 2 unset, and stars 3 and 4 hidden.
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

    void OnClickUpgrade()
    {
        mAttrTrainCtrl.ClickItemUpgrade(this);
    }
}

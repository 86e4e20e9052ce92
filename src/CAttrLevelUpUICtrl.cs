/*
 * Rank-up panel whose button forwards the click to the attribute training system and whose stars
 * show the current rank.
 */
using UnityEngine;
using csproto;

public class CAttrLevelUpUICtrl : CBaseUICtrl
{
    public UISprite mType;
    public UISprite[] mStars;

    public void OnBtnClick()
    {
        CAttrTrainingSys attrSys = CGameRoot.GetGameSystem<CAttrTrainingSys>();
        attrSys.OnRankUpClick();
    }

    public void SetRank(int rank)
    {
        for (int i = 0; i < mStars.Length; ++i)
        {
            // With rank 2 and five stars, indices 0 and 1 take "L0010" and indices 2 to 4 take
            // "L0020".
            if (i < rank)
            {
                mStars[i].spriteName = "L0010";
            }
            else
            {
                mStars[i].spriteName = "L0020";
            }
        }
    }
}

/*
 * Holds one card of a selection menu in two visual states, a small folded card and a large
 * unfolded card. Each state has its own name, cost sprites, cost amount and icon widgets, and the
 * write-only properties keep both copies in step. Fold and UnFold switch which card is active.
 * Operable records whether the card may be unfolded and shows the disable mask when it may not.
 */
using UnityEngine;

public class PartyListItemUICtrl : MonoBehaviour
{    // 卡片式选择菜单的元素基类
    public GameObject mFold;     // 收缩态显示的小卡片
    public GameObject mUnFold;   // 展开态显示的大卡片
    public UISprite mDisable;   // 不可操作时的遮罩
    public UILabel mName1;   // 名字
    public UILabel mName2;   // 名字
    public UISprite mCostDrill1; // 消费-钻石图片
    public UISprite mCostGold1; // 消费-金币图片
    public UILabel mCostNum1;  // 消费-金额
    public UISprite mCostDrill2; // 消费-钻石图片
    public UISprite mCostGold2; // 消费-金币图片
    public UILabel mCostNum2;  // 消费-金额
    public UITexture mIcon1;
    public UITexture mIcon2;

    public int mActionId = 0;

    public UIEventListener mFoldEventListener;

    public UIEventListener mDoBtnListener;

    public string Name { set { mName1.text = value; mName2.text = value; } }

    /// <summary>
    /// A value of 1 shows only the mCostDrill sprites and 2 shows only the mCostGold sprites; any
    /// other value hides all four.
    /// </summary>
    public int CostType { set { mCostDrill1.enabled = value == 1; mCostGold1.enabled = value == 2; mCostDrill2.enabled = value == 1; mCostGold2.enabled = value == 2; } }
    
    public int CostNum { set { mCostNum1.text = value.ToString(); mCostNum2.text = value.ToString(); } }
    public Texture Icon { set 
        {
            // A null texture leaves both icons unchanged; otherwise each icon takes the texture
            // and is resized to its pixel width and height.
            if (value == null)
                return;

            mIcon1.mainTexture = value;
            mIcon1.width = value.width;
            mIcon1.height = value.height;
            mIcon2.mainTexture = value;
            mIcon2.width = value.width;
            mIcon2.height = value.height;
        } 
    }

    public void Fold() { mFold.SetActive(true); mUnFold.SetActive(false); }
    public void UnFold() { mFold.SetActive(false); mUnFold.SetActive(true); }

    private bool mOperable;
    public bool Operable { 
        get { return mOperable; }
        // The mask is optional; without one, only the flag changes.
        set { mOperable = value; if (mDisable != null) { mDisable.enabled = !value; } }
    }
}

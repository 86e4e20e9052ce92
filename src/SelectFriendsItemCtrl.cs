/*
 * Holds inspector references and ids for one selectable friend entry in the friend-selection list.
 */
using UnityEngine;

public class SelectFriendsItemCtrl : MonoBehaviour
{
    public int mIdx;
    public ulong mUid;

    public UILabel mLabelName;
    public UISprite mSpriteMoney;

    public UISprite mSpriteSelect;

    public UISprite mSpriteFree;
    public UILabel mLabelExp;
    public UISprite mSpriteTitle;
    public UITexture mTextureHead;
    public UILabel mLabelMoney;

    public UISprite mSpriteBg;

    public GameObject mCharacter;

    public UIEventListener mEventListener_Item;
    public GameObject mUIItem;

    public UISprite mMask;
    public UISprite mDancer;

    // Use this for initialization
    void Start ()
    {
	
	}

    public void SetSelect(bool select)
    {
        // Selecting shows the highlight sprite and hides the normal background, and deselecting
        // does the reverse.
        mSpriteSelect.active = select;
        mSpriteBg.active = !select;
    }
    
}

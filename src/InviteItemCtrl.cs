/*
 * Holds the sprites, labels and listeners of one invite list entry and a ulong mUid; its own Start
 * and Update do nothing, so other code has to fill these fields.
 */
using UnityEngine;

public class InviteItemCtrl : MonoBehaviour
{
    //UI预设信息
    public const string cUIPerfabInvteItemPath = "UI/WaitingRoom/InviteItem";

    public ulong mUid;
    public UISprite mSelectBtn;
    public UIEventListener mSelectBtnListener;
    public UISprite mSelectPressBtn;

    public UISprite mBgNormal;
    public UISprite mBgSelect;

    public UISprite mSexFemale;
    public UISprite mSexMale;

    public UILabel mLabelName;
    public UILabel mLevel;

    public UIEventListener mSelectBtnListnerParent;

	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () {
	}
}

/*
 * Holds the waiting-room screen's references: labels for the player, room, mode, song and
 * difficulty, buttons with their UIEventListeners, the room-edit sprite with its name and password
 * labels, VIP sprites and layout containers. Only Start has behaviour: it clears the room-edit
 * inputs and attaches a Badge to the single-chat click object, switched off.
 */
using UnityEngine;

public class WaitingRoomCtrl : CBaseUICtrl
{

    public UILabel mCharacterNameLabel;
    public UITexture mHeadTexture;

    public UILabel mLabelRoomNum;
    public UILabel mLabelRoomName;

    public UIButton mButtonModify;
    public UIEventListener eventListener_Button_Modify;

    public UIButton mButtonBegin;
    public UIEventListener eventListener_Button_Begin;

    public UIButton mButtonReady;
    public UIEventListener eventListener_Button_Ready;

    public UIButton mButtonCannel;
    public UIEventListener eventListener_Button_Cannel;

    public UIButton mButtonInvite;
    public UIEventListener eventListener_Button_Invite;

    public UIButton mButtonChange;
    public UIEventListener eventListener_Button_Change;
    public UIEventListener eventListener_Container_Change;

    public UILabel mLabelMode;
    public UILabel mLabelSongName;
    public UILabel mLabelDiff;

    public UISprite mModifyRoomSprite;
    public UIEventListener eventListener_Button_CloseRoomInfo;
    public UIEventListener eventListener_Button_ConfirmRoomInfo;
    public UIEventListener eventListener_Button_CancelRoomInfo;

    public UILabel mModifyRoomName;
    public UILabel mModifyRoomPassword;

    public UISprite sprite_jigu;
    public UISprite sprite_lingwu;

    public UIEventListener m_ShowSingleChatClick;
    public UISprite mSpriteVip;
    public UISprite mSpriteSVip;

    public GameObject mRightBottom;

    public GameObject mTop;
    public GameObject mLeft;

    public UIButton button_Back;

    // Use this for initialization
    void Start()
    {
        // Blanks the room-edit name and password so the edit fields start empty.
        mModifyRoomName.text = string.Empty;
        mModifyRoomPassword.text = string.Empty;

        // Needs a UIWidget on the m_ShowSingleChatClick object; the object Badge.Attach returns
        // starts inactive.
        Badge.Attach(m_ShowSingleChatClick.gameObject.GetComponent<UIWidget>(), 0,0).SetActive(false);
    }
}

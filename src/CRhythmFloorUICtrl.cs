/*
 * Holds the references of the floor selection screen and shows or hides its pass-confirmation
 * popup through ShowPassNotify.
 */
using UnityEngine;

public class CRhythmFloorUICtrl : CBaseUICtrl 
{
    public HoriScrollViewUICtrl	ScrollView;

    public UIEventListener  Sprite_BtnPassFloor_Listener;
    
    //pass notify
    public GameObject       PassNotify;
    public UIEventListener  Btn_PassOK;
    public UIEventListener  Btn_PassCancel;
    public UILabel          Label_PassCnt;
    public UILabel          Label_PassContent;

    public void ShowPassNotify( bool show )
    {
        PassNotify.SetActive( show );
    }
}

/*
 * Drives an interaction overlay purely by playing tweens: the interaction and gift panels slide in
 * and out with TweenPosition, the background circle grows and shrinks with TweenScale, and the
 * close control slides alongside the circle. Showing either panel first reverses the other, so
 * only one panel is ever playing forward. ShowCircle opens the overlay, and Hide reverses every
 * tween this class drives, including both panels.
 */
using UnityEngine;

public class CRealTimePartyInterUICtrl : CBaseUICtrl
{
    public GameObject TweenCircle;//背景
    public UISprite SpriteBtnFlower;//送花按钮
    public UIEventListener SpriteBtnFlower_Listener;

    public UISprite SpriteBtnGift;//送礼物
    public UIEventListener SpriteBtnGift_Listener;

    public UISprite SpriteBtnInter;//互动按钮
    public UIEventListener SpriteBtnInter_Listener;

    public UISprite SpriteBtnMsg;//发消息的按钮
    public UIEventListener SpriteBtnMsg_Listener;

    public GameObject TweenInter;

    public GameObject InterItem1Chat;

    public GameObject InterItem2Dance;

    public GameObject InterItem3Hung;

    public GameObject InterItem6Beat;

    public GameObject InterItem4Kiss;

    public GameObject InterItem5Propose;

    public UIEventListener InterClose_Listener;

    public UIEventListener GiftClose_Listener;

    public UIEventListener Close_Listener;
    
    public GameObject TweenClose;

    public GameObject TweenGift;

    public PartyListUICtrl InterListCtrl;

    public PartyGiftListUICtrl GiftListCtrl;

    public void ShowInterPanel()
    {
        HideGiftPanel();
        TweenInter.GetComponent<TweenPosition>().PlayForward();
    }

    public void HideInterPanel()
    {
        TweenInter.GetComponent<TweenPosition>().PlayReverse();
    }

    public void ShowGiftPanel()
    {
        HideInterPanel();
        TweenGift.GetComponent<TweenPosition>().PlayForward();
    }

    public void HideGiftPanel()
    {
        TweenGift.GetComponent<TweenPosition>().PlayReverse();        
    }

    public void ShowCircle()
    {        
        // Resetting tweenFactor to zero restarts the scale from its beginning, so reopening always
        // replays the full grow animation instead of resuming from wherever an earlier reverse
        // stopped.
        TweenCircle.GetComponent<TweenScale>().tweenFactor = 0.0f;
        TweenCircle.GetComponent<TweenScale>().PlayForward();

        TweenClose.GetComponent<TweenPosition>().PlayForward();
    }

    public void Hide()
    {
        TweenCircle.GetComponent<TweenScale>().PlayReverse();

        TweenClose.GetComponent<TweenPosition>().PlayReverse();

        HideInterPanel();
        HideGiftPanel();
    }
}

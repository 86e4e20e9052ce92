/*
 * Shows the confirmation box for buying missing cards. updateUI plays the open tweens and fills in
 * the needed card count, the card and currency icons, and the total price. OK and cancel both play
 * the tweens backwards; OK also asks MusicBoxSys to send the buy request. tweenFinish deactivates
 * the box once the scale tween has shrunk it.
 */
using UnityEngine;

public class BuyTokenMessageBox : CBaseUICtrl {
	// Use this for initialization
	void Start () {
        // Listeners are wired in Start, so the buttons do nothing until the component has started.
        m_cancelEL.onClick = cancelClick;
        m_okEL.onClick = okClick;
	}

    // Update is called once per frame
    void Update () {
	
	}

    void cancelClick(GameObject go)
    {
        m_tweenAlpha.Play(false);
        m_tweenScale.Play(false);
    }

    void okClick(GameObject go)
    {
        m_tweenAlpha.Play(false);
        m_tweenScale.Play(false);
        
        MusicBoxSys sys = (MusicBoxSys)CGameRoot.GetGameSystem<MusicBoxSys>();
        if (sys)
        {
            sys.sendBuyPropsMessage();
        }
    }

    public void tweenFinish()
    {
        // This callback runs at both ends of the scale tween. A scale x above 0.5 means the box
        // has just opened and must stay; a lower value means it has finished closing.
        if (m_tweenScale.value.x > 0.5)
        {
            return;
        }
        MusicBoxSys sys = (MusicBoxSys)CGameRoot.GetGameSystem<MusicBoxSys>();
        if (sys && sys.m_musicBoxCtrl)
        {
            sys.m_musicBoxCtrl.m_buyTokenMessageBox.active = false;
        }
    }

    public void updateUI(int moneyType, int buyPropsCount, int propsRate)
    {
        m_tweenAlpha.Play();
        m_tweenScale.Play();
        string msg = "未知";
        // moneyType 1 uses Card01 and gold icons, and moneyType 3 uses Card02 and diamond icons.
        // Any other value keeps the text "未知" and leaves all three sprites as they were.
        if (moneyType == 1)
        {
            msg = "灵运卡!";
            m_propsSprite.spriteName = "Card01";
            m_tokenSprite1.spriteName = "Gold1";
            m_tokenSprite2.spriteName = "Gold1";
        }
        else if (moneyType == 3)
        {
            msg = "星运卡!";
            m_propsSprite.spriteName = "Card02";
            m_tokenSprite1.spriteName = "Diamond1";
            m_tokenSprite2.spriteName = "Diamond1";
        }
        // [FFC900] and [-] are NGUI colour tags around the number.
        m_needPropsTips.text = "你还需要[FFC900]" + buyPropsCount.ToString() + "[-]张" + msg;
        m_propsCount.text = "[FFC900]x" + buyPropsCount.ToString() + "[-]";
        // The price is the card count times the rate, so 3 cards at a rate of 50 show "x150".
        m_tokenCount.text = "[FFC900]x" + (buyPropsCount * propsRate).ToString() + "[-]";

    }

    public UILabel m_needPropsTips;
    public UILabel m_propsCount;
    public UILabel m_tokenCount;
    public UISprite m_propsSprite;
    public UISprite m_tokenSprite1;
    public UISprite m_tokenSprite2;

    public UIEventListener m_cancelEL;
    public UIEventListener m_okEL;

    public TweenAlpha m_tweenAlpha;
    public TweenScale m_tweenScale;

}

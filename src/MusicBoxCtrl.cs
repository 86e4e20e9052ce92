/*
 * Drives the music box lottery screen. A draw button calls MusicBoxSys.lottery only while
 * m_awardStage is SAS_SHOW_ITEM_LIST; later stages are set through setAwardStage and the tween
 * methods. playAwardTween opens or closes the one-draw or ten-draw reward panel and records the
 * direction in m_closeAwardShowFinish. tweenScaleFinish reads that flag to either show the rewards
 * or return to the item list. Tabs page left or right with spring motion, and arrow buttons appear
 * only where tabs lie outside the visible area.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
///  音乐盒UI界面逻辑控制
/// 
/// </summary>
/// 
/// 
public class MusicBoxCtrl : CBaseUICtrl {

    public UILabel                  m_luckValueTips;
    public UILabel                  m_addLuckValueLabel;
    public GameObject               m_addLuckValueGO;

    public UIEventListener          m_tabToLeftEL;
    public UIEventListener          m_tabToRightEL;

    public UIEventListener          m_buttonOneEL;
    public UIEventListener          m_buttonTenEL;

    //tab container
    public GameObject               m_tabGrid;
    public UIScrollView             m_tabListScrollView;
    public GameObject               m_m_tabListScrollViewGo;
    public GameObject               m_tabItemPrefab;

    public GameObject               m_awardTable;
    public UIScrollView             m_awardListScrollView;
    public GameObject               m_awardItemPrefab;


    public UILabel                  m_luckValuePer;
    public GameObject               m_luckChangeObj;

    public UISprite                 m_leftBottomPropsIcon_xing;
    public UISprite                 m_leftBottomPropsIcon_goldandDia;
    public UILabel                  m_propsCount;
    public GameObject               m_buttonOne;
    public GameObject               m_buttonTen;
    public GameObject               m_buttonOneEff;
    public GameObject               m_buttonTenEff;

    //stay and bomb effect prefab
    public GameObject               m_stayEffectPrefab;
    public GameObject               m_bombEffectPrefab;
   

    public GameObject               m_luckValueUI;
    public GameObject               m_awardShowPanel;
    public GameObject               m_awardOneGO;
    public GameObject               m_awardTenGO;
    public GameObject               m_oneLotteryLuckSprite;
    public GameObject               m_tenLotteryLuckSprite;

    public UIButton                 m_return;
    public UISlider                 m_luckValueSlider;

    public GameObject               m_limitTimeUI;
    public UILabel                  m_limitDes;
    public UILabel                  m_limitValueLabel;

    public UILabel                  m_rightBottonOneCostPropsCount;
    public UILabel                  m_rightBottonTenCostPropsCount;

    public UILabel                  m_buyPropTips;
    public TweenScale               m_awardOneTweenScale;
    public TweenAlpha               m_awardOneTweenAplha;

    public TweenScale               m_awardTenTweenScale;
    public TweenAlpha               m_awardTenTweenAplha;

    public GameObject               m_buyTokenMessageBox;
    public GameObject               m_showAwardEffect;
    public GameObject               m_maxLuckValueEffect;
    public GameObject               m_showAwardTips;
    public GameObject               m_leftMoveTabGO;
    public GameObject               m_rightMoveTabGO;
    public UILabel                  m_buyTokenTips;
    public UILabel                  m_diamondPropsTips;

    /// <summary>
    /// The prefab tab width plus 5, used as the paging step. It stays 0 if the prefab has no
    /// UIWidget.
    /// </summary>
    private int                     m_tabWidth;
    private int                     m_tabIndex;
    private bool                    m_tabIsMoving;
    private int                     m_numOfTab;
    /// <summary>
    /// Hold the current effect instances, so each play call can destroy the previous one first.
    /// Null means no effect is showing.
    /// </summary>
    private GameObject              m_preShowAwardEffectBomb;
    private GameObject              m_preShowAwardEffectStay;

 
   

    //chouj过程显示步骤
    public enum SHOW_AWARD_STAGE
    {
        SAS_SHOW_ITEM_LIST                 = 0,
        SAS_PREPARE_LOTTERY                = 1,
        SAS_PLAY_STAY_EFFECT               = 2,
        SAS_PLAY_BOMB_EFFECT               = 3,
        SAS_PLAY_FORWARD_TWEEN             = 4,
        SAS_SHOW_AWARD                     = 5,
        SAS_PLAY_REVERSE_TWEEN             = 6,
    }
    /// <summary>
    /// Current reveal stage. Only SAS_SHOW_ITEM_LIST lets the draw buttons start a lottery.
    /// </summary>
    public SHOW_AWARD_STAGE        m_awardStage;
    /// <summary>
    /// Set to true when the closing tween starts and false when the opening one starts, so
    /// tweenScaleFinish knows which end it has reached.
    /// </summary>
    private bool                   m_closeAwardShowFinish;

    /// <summary>
    /// Clip offset of the tab panel, captured after the tabs are laid out. Paging moves are
    /// measured against it.
    /// </summary>
    private float                  m_scrollViewPanelOffsetX;
//设置渲染队列
    private void setRenderQueue(GameObject go ,int rq)
    {
        // Reading material gives each renderer its own material instance, so changing the queue
        // here leaves the prefab's shared material unchanged.
        Renderer[] ren = go.GetComponentsInChildren<Renderer>();
        foreach(Renderer item in ren)
        {
            item.material.renderQueue = rq;
        }
    }

    //播放盒子抖动的特效
    public GameObject playStayEffect()
    {
        // Destroying the previous instance first keeps at most one stay effect alive.
        stopStayEffect();
        m_preShowAwardEffectStay = (GameObject)Instantiate(m_stayEffectPrefab);      
        setRenderQueue(m_preShowAwardEffectStay,3100);
        return m_preShowAwardEffectStay;
    }

    //爆炸的特效
    public GameObject playBombEffect()
    {
        stopBombEffect();
        m_preShowAwardEffectBomb = (GameObject)Instantiate(m_bombEffectPrefab);
        setRenderQueue(m_preShowAwardEffectBomb,3100);
        return m_preShowAwardEffectBomb;
    }

    public void stopStayEffect()
    {
        if(null!=m_preShowAwardEffectStay)
        {
            Destroy(m_preShowAwardEffectStay);
            m_preShowAwardEffectStay  = null;
        }
    }

    public void stopBombEffect()
    {
        if(null!=m_preShowAwardEffectBomb)
        {
            Destroy(m_preShowAwardEffectBomb);
            m_preShowAwardEffectBomb = null;
        }
    }


	void Start () {
        m_buttonOneEL.onClick           = buttonOneClick;
        m_buttonTenEL.onClick           = buttonTenClick;
        EventDelegate.Set(m_return.onClick, returnClick);
        m_tabToLeftEL.onClick           = tabToLeftClick;
        m_tabToRightEL.onClick          = tabToRightClick;
        m_awardShowPanel.active         = false;
    
        //获取Tab的宽度;
        UIWidget tabWidget = m_tabItemPrefab.GetComponent<UIWidget>();
        if (tabWidget)
        {
            // The 5 added to the widget width gives the paging step; for example, a 100-wide tab
            // gives 105.
            m_tabWidth = tabWidget.width+5;
        }
        m_awardStage = SHOW_AWARD_STAGE.SAS_SHOW_ITEM_LIST;

        StartCoroutine(deatchAnchors());
	}

    //需要使grid表格中的anchors失效.
    //否则树形有问题
    IEnumerator deatchAnchors()
    {      
        UIAnchor awardAnch = m_awardTable.GetComponent<UIAnchor>();
        if(null == awardAnch)
            yield break;

        // The anchor gets two seconds to place the table before it is disabled. If the table has
        // no UIAnchor, the coroutine ends at once.
        yield return new WaitForSeconds(2.0f);
        awardAnch.enabled = false;

    }
    public void setAwardStage(SHOW_AWARD_STAGE stage)
    {
        m_awardStage = stage;
    }
    public SHOW_AWARD_STAGE getAwardStage()
    {
        return m_awardStage;
    }


    private void returnClick()
    {
        CGameRoot.SwitchToState(EStateType.MainPage);
    }
    private void tabToLeftClick(GameObject go)
    {
        // Pages by four tab steps plus 5; for example, with m_tabWidth 105 the list moves 425 to
        // the right. The arrows are refreshed only when the spring finishes, because the bounds
        // test needs the settled position.
        Vector3 addPosVec = new Vector3((m_tabWidth*4+5),0,0);
        Vector3 pos  = m_tabListScrollView.transform.localPosition + addPosVec;
  
        SpringPanel.Begin(m_tabListScrollView.gameObject,pos,15.0f).onFinished
            = delegate (){
                m_tabIsMoving = false;
                upateMoveTabButtonSprite();
            };
        m_tabIsMoving = true;

    }
    private void tabToRightClick(GameObject go)
    {
        // Uses the same step as the left page, negated, so one left click undoes one right click.
        Vector3 addPosVec = new Vector3(-(m_tabWidth*4+5),0,0);
        Vector3 pos  = m_tabListScrollView.transform.localPosition + addPosVec;

        SpringPanel.Begin(m_tabListScrollView.gameObject,pos,15.0f).onFinished
            = delegate (){
                m_tabIsMoving = false;
                upateMoveTabButtonSprite();
        };
        m_tabIsMoving = true;
    }

    private void upateMoveTabButtonSprite()
    {
        m_leftMoveTabGO.active  = false;
        m_rightMoveTabGO.active = false;

        Bounds panelBounds = m_tabListScrollView.bounds;
        // These are the bounds of all widgets under the panel, in panel space. Their left edge
        // starts a window as wide as the visible view, with 2 units of slack on each side.
        Bounds lastTabBounds = NGUIMath.CalculateRelativeWidgetBounds(m_tabListScrollView.panel.cachedTransform,
                                                                      m_tabListScrollView.panel.cachedTransform);
        float fPanelViewWidth = m_tabListScrollView.panel.GetViewSize().x;
        // How far the panel has scrolled since updateTabScrollViewCO recorded its starting offset.
        // Tab bounds are shifted back by this amount before they are compared.
        float fRealMoveOffsetX = m_tabListScrollView.panel.clipOffset.x - m_scrollViewPanelOffsetX;

        float compareMinPosX = lastTabBounds.min.x - 2;
        float compareMaxPosX = lastTabBounds.min.x + fPanelViewWidth +2;

        for(int i = 0; i < m_tabGrid.transform.childCount; ++i)
        {
            GameObject oTab = m_tabGrid.transform.GetChild(i).gameObject;
            Bounds tabBounds = NGUIMath.CalculateRelativeWidgetBounds(m_tabListScrollView.panel.cachedTransform,
                                                                      oTab.transform);
            // A tab past the window's left edge turns on the left arrow, and one past the right
            // edge turns on the right arrow. For example, take view width 400, content starting at
            // 0 and a scroll of 105. A tab at 0 tests as -105, under -2, so the left arrow shows.
            // A tab ending at 525 tests as 420, over 402, so the right arrow shows.
            if(tabBounds.min.x - fRealMoveOffsetX < compareMinPosX)
            {
                m_leftMoveTabGO.active = true;
            }
            if(tabBounds.max.x - fRealMoveOffsetX > compareMaxPosX)
            {
                m_rightMoveTabGO.active = true;
            }
        }
        
    }

    //ui点击逻辑控制
    private void buttonOneClick(GameObject go)
    {
        MusicBoxSys musicBoxSys = CGameRoot.GetGameSystem<MusicBoxSys>();
        // Clicks outside SAS_SHOW_ITEM_LIST are ignored, so clicking during a reveal does not
        // start another lottery.
        if((null !=musicBoxSys)&&(SHOW_AWARD_STAGE.SAS_SHOW_ITEM_LIST == m_awardStage))
        {
            musicBoxSys.lottery(1);
        }
    }
    private void buttonTenClick(GameObject go)
    {
        MusicBoxSys musicBoxSys = CGameRoot.GetGameSystem<MusicBoxSys>();
        if((null !=musicBoxSys)&&(SHOW_AWARD_STAGE.SAS_SHOW_ITEM_LIST == m_awardStage))
        {
            musicBoxSys.lottery(10);
        }
     }
     
  
    private void clickBuyGoldUI(GameObject go)
    {
        BuyTokenSys buyToken = CGameRoot.GetGameSystem<BuyTokenSys>();
        if(null == buyToken)
            return;

        buyToken.Show(ETokenType.BuyGold);
    }

    //奖励界面动画完毕，显示标识开启
    public void tweenScaleFinish()
    {
        //奖励界面显示完成
         if(!m_closeAwardShowFinish)
         {
             // After the opening tween, the stage becomes SAS_SHOW_AWARD, and the buy tip appears
             // only when it has text.
             m_awardStage = SHOW_AWARD_STAGE.SAS_SHOW_AWARD;
             
             if(m_buyPropTips.text != string.Empty)
             {
                 m_buyPropTips.active  = true;
             }
             else
             {
                 m_buyPropTips.active = false;
             }
             m_showAwardEffect.active    = true;           
             m_showAwardTips.active      = true;
         }
         else
         {
            // After the closing tween, the luck update and the luck indicator run as coroutines on
            // this screen. The stage returns to SAS_SHOW_ITEM_LIST so draws are allowed again, and
            // realShowAwardFinish is called last. If MusicBoxSys is missing, nothing changes and
            // the stage stays at SAS_PLAY_REVERSE_TWEEN.
            MusicBoxSys musicBoxSys = CGameRoot.GetGameSystem<MusicBoxSys>();
             if(null == musicBoxSys)
                 return;
            StartCoroutine(musicBoxSys.delayLuckUpdate());

             m_awardStage = SHOW_AWARD_STAGE.SAS_SHOW_ITEM_LIST;
             m_buyPropTips.active      = false;
             m_showAwardTips.active      = false;
             m_showAwardEffect.active    = false;


             StartCoroutine(showMaxLuckEffect());
             
             //显示最终结果
             musicBoxSys.realShowAwardFinish();
         }
    }


    //播放满抖动画
    IEnumerator showMaxLuckEffect()
    {
        m_luckChangeObj.active = true;
        yield return new WaitForSeconds(3.0f);
        m_luckChangeObj.active = false;
    }



    public void playFinishShowAwardTween(int lotteryCount)
    {
        // Index 1 selects the reverse (closing) branch of playAwardTween.
        playAwardTween(1,lotteryCount,true);
    }
    /// <summary>
    /// 播放铲开动画的方法
    /// </summary>
    public void playAwardTween(int tweenIndex,int lotteryCount,bool forward)
    {
        TweenScale tweenScale;
        TweenAlpha tweenAlpha;
        
        // Only counts of 1 and 10 have panels. Any other count is logged and leaves the stage and
        // the flag unchanged.
        if(lotteryCount == 1)
        {
            tweenScale = m_awardOneTweenScale;
            tweenAlpha = m_awardOneTweenAplha;
        }
        else if(lotteryCount == 10)
        {
            tweenScale  = m_awardTenTweenScale;
            tweenAlpha  = m_awardTenTweenAplha;
        }
        else
        {
            Debug.Log("[playAwardTween] lotteryCount error");
            return;
        }
        
        // Index 0 plays forward and clears m_closeAwardShowFinish. Any other index plays backward
        // and sets the flag, which tweenScaleFinish reads later.
        if(0 == tweenIndex)
        {
            m_awardStage = SHOW_AWARD_STAGE.SAS_PLAY_FORWARD_TWEEN;
            m_closeAwardShowFinish = false;
            tweenScale.Play();
            tweenAlpha.Play();
        }
        else
        {
             m_awardStage = SHOW_AWARD_STAGE.SAS_PLAY_REVERSE_TWEEN;
             m_closeAwardShowFinish = true;
             tweenScale.Play(false);
             tweenAlpha.Play(false);
        }

    }

    /// <summary>
    /// 奖励列表处理
    /// </summary>
    /// 
    public void clearAwardScrollView()
    {
        UITable tab = m_awardListScrollView.GetComponentInChildren<UITable>();
        if(null == tab)
            return;

        //清除实例
        for(int i = tab.transform.childCount - 1; i >= 0; --i)
        {
            // Removes rows from the last child down so the indices stay valid. Detaching each row
            // first takes it out of the table's count before it is destroyed.
            GameObject go = tab.transform.GetChild(i).gameObject;
            go.transform.parent = null;
            GameObject.DestroyImmediate(go);
        }
    }

    //预先加载5个奖励实例化
    private void initAwardList()
    {
        int iPreCreatedItemCount = 5;
        for(int i = 0; i < iPreCreatedItemCount; ++i)
        {
            GameObject item  = NGUITools.AddChild(m_awardTable,m_awardItemPrefab);

        }
        m_awardTable.GetComponent<UITable>().Reposition();
        m_awardListScrollView.ResetPosition(); 
        

    }

   public void updateScrollView()
   {
       m_awardTable.GetComponent<UITable>().Reposition();
       m_awardListScrollView.ResetPosition(); 
   }

    //tab 列表的处理
   public void insertNewTab(MusicBoxSys.LotteryTabInfo tabInfo,bool updateScrollView=false)
   {
       GameObject tab           = NGUITools.AddChild(m_tabGrid,m_tabItemPrefab);
        TabCtrl tabCtrl         = tab.GetComponent<TabCtrl>();

        if(null == tabCtrl)
            return;

       tabCtrl.setTabName(tabInfo.tabName);
       tabCtrl.m_typeLabel.text = tabInfo.tabName;
       // Character 1 and 2 each pick a marker sprite by name; other values keep the prefab's
       // sprite.
       if(1== tabInfo.Character)
       {
           tabCtrl.m_characterSptite.spriteName = "new";
       }
       else if(2== tabInfo.Character)
       {
           tabCtrl.m_characterSptite.spriteName = "Limited Time";
        }
       // With the default false, the table is not laid out here. updateTabScrollViewCO does the
       // layout once and also records the panel offset.
       if(updateScrollView)
       {
           m_tabGrid.GetComponent<UITable>().Reposition();
            m_tabListScrollView.ResetPosition();
       }
   }

    
   public IEnumerator updateTabScrollViewCO()
   {
       // Waits one frame before laying out. The clip offset is recorded only after ResetPosition,
       // so the baseline matches the settled list; the arrow test depends on that baseline.
       yield return null;
       m_tabGrid.GetComponent<UITable>().Reposition();
       m_tabListScrollView.ResetPosition();

       m_scrollViewPanelOffsetX = m_tabListScrollView.panel.clipOffset.x;
       upateMoveTabButtonSprite();
   }

    /// 
    /// 添加一个新的奖励条目
    public GameObject insertNewAwardItem()
    {
        // Rows are added without a new layout, so call updateScrollView after the last insert.
        GameObject awardItemGo = NGUITools.AddChild(m_awardTable,m_awardItemPrefab);  
        return awardItemGo;

    }
    


}

/*
 * Drives one like button for the current song. A click is ignored while the button is cooling
 * down, and also for a paid type when no matching prop is owned and the player lacks the gold or
 * diamonds for it. Otherwise SendLike buys one prop if the bag has none, waits for the shop result
 * and sends the like request. The free type has a one-hour cooldown from the last like time, which
 * Update checks every frame while showing the minutes left. Costs and like points come from the
 * like-song and mart-prop tables, and the owned count is refreshed after each successful like.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using csproto;
using ResTable;

public class LikeItemUICtrl : CBaseUICtrl
{
    public UILabel lblMoney;
    public UIEventListener LikeEventListener;
    public UISprite spriteMask;
    public UILabel lblLikeNum;
    public enum ELikeType
    {
        EFree = 1,
        EMoney1 = 2,
        EMoney2 = 3,
        EDiamond1 = 4,
        EDiamond2 = 5,
        EDiamond3 = 6,
    }
    public UILabel lblLeftTime;
    public UILabel lblHot;
    public UILabel lblPropCount;
    public UISprite spritePropCount;
    /// <summary>
    /// Maps each like type to the prop resource id used for the bag count and for the shop
    /// purchase. The free type also has an entry, so the click handler's lookup finds every type.
    /// </summary>
    Dictionary<ELikeType, int> mLikeTypeResMap;
    public LikeItemUICtrl() 
    {
        mLikeTypeResMap = new Dictionary<ELikeType, int>();
        mLikeTypeResMap.Add(ELikeType.EFree, 203050201);
        mLikeTypeResMap.Add(ELikeType.EMoney1, 203050202);
        mLikeTypeResMap.Add(ELikeType.EMoney2, 203050203);
        mLikeTypeResMap.Add(ELikeType.EDiamond1, 203050204);
        mLikeTypeResMap.Add(ELikeType.EDiamond2, 203050205);
        mLikeTypeResMap.Add(ELikeType.EDiamond3, 203050206);
    }
    public ELikeType eType;
    bool mIsCooling = false;

    /// <summary>
    /// DateTime ticks are 100 ns each, so this is 3,600 s, one hour.
    /// </summary>
    private static long s_CoolDownTime = 36000000000L;
    private bool IsMoneyEnough()
    {
        // Gold is checked for the two money types and diamonds for the three diamond types, each
        // against GetMoneyCost; the free type always passes.
        switch (eType)
        {
            case ELikeType.EMoney1:
            case ELikeType.EMoney2:
                {
                    return BuyTokenSys.CheckEnoughGold(GetMoneyCost());
                }
		    case ELikeType.EDiamond1:
		    case ELikeType.EDiamond2:
		    case ELikeType.EDiamond3:
		        {
                    return BuyTokenSys.CheckEnoughDiamond(GetMoneyCost());
                }
	    }
        return true;
    }

    System.Collections.IEnumerator SendLike()
    {
        CSoundPlayBack sys = CGameRoot.GetGameSystem<CSoundPlayBack>();
        if (sys == null)
            yield break;
        if (eType != ELikeType.EFree)
        {
            // The MaskHolder stays alive across the wait for the shop result and is disposed on
            // every exit from this block, including the yield breaks after a timeout or a failed
            // purchase.
            using(new MaskHolder())
            {
                int nResId = mLikeTypeResMap[eType];
                // A prop is bought only when none is owned; an owned prop is used as it is.
                if(CGameRoot.GetGameSystem<CBagSys>().PropCount(nResId) == 0)
                {
                    CGameRoot.GetGameSystem<CShopSys>().BuyProp(nResId, 1);

                    UnityEngine.Debug.Log(nResId.ToString());

                    CEvtWaiter waiter = new CEvtWaiter((int)ESysEvent.ShopBuyPropResult);
                    yield return StartCoroutine(CGameRoot.GetGameSystem<CEventMgr>().WaitEvent(waiter));
                    if(waiter.mState == EEvtWaiterState.OutOfTime)
                    {
                        UnityEngine.Debug.LogError( "购买超时！");
                        yield break;
                    }
                    CSResMartBuyProps response = waiter.mEvt.GetParam1() as CSResMartBuyProps;
                    // A nonzero iResult ends the coroutine, so no like is sent.
                    if(response.iResult != 0)
                    {
                        UnityEngine.Debug.LogError("购买失败！");
                        yield break;
                    }
                }
            }
        }
        UInt64 SongGid = sys.SongGID;
        // The like type's enum value is sent as the request's type number. The callback checks
        // Destroyed because the reply can arrive after this item is gone.
        sys.NetRequest_LikeSong(SongGid, (int)eType, delegate(bool bSucess, CNetSysEvent netEvt)
        {
            if(bSucess && !Destroyed)
            {
                UpdateItemCount();
            }
        });
    }

    void Start()
    {
        LikeEventListener.onClick = (UnityEngine.GameObject go) =>
        {
            // While cooling, clicks are dropped without any feedback.
            if (mIsCooling)
                return;

            CSoundPlayBack sys = CGameRoot.GetGameSystem<CSoundPlayBack>();
            if(sys == null)
            {
                return;
            }
            int nResId = mLikeTypeResMap[eType];
            // Owning the prop skips the money check, since SendLike then buys nothing.
            bool IsOwned = CGameRoot.GetGameSystem<CBagSys>().PropCount(nResId) > 0;
            if(!IsOwned && !IsMoneyEnough())
            {
                return;
            }
            StartCoroutine(SendLike());
        };

        if (eType == ELikeType.EFree)
        {
            UInt64 songGid = CGameRoot.GetGameSystem<CSoundPlayBack>().SongGID;
            long lastLikeTime = CSongLikeHelper.Instance.GetLastLikeTime(songGid);
            // The button is cooling only if a like time is recorded and less than an hour has
            // passed since it; Update keeps this value current every frame.
            mIsCooling = lastLikeTime > 0 && DateTime.Now.Ticks - lastLikeTime < s_CoolDownTime;
        }

        InitItemData();
    }

    private void PlayHotEff()
    {
        if (lblHot != null)
        {
            lblHot.gameObject.SetActive(true);
            TweenAlpha alphaTween = lblHot.GetComponent<TweenAlpha>();
            if (alphaTween != null)
            {
                alphaTween.ResetToBeginning();
                alphaTween.PlayForward();
            }
            TweenPosition posTween = lblHot.GetComponent<TweenPosition>();
            if (posTween != null)
            {
                posTween.ResetToBeginning();
                posTween.PlayForward();
            }
            float fDur = 0f;
            TweenScale scaleTween = lblHot.GetComponent<TweenScale>();
            if (scaleTween != null)
            {
                scaleTween.ResetToBeginning();
                scaleTween.PlayForward();
                fDur = scaleTween.duration;
            }
            StopCoroutine("HideHotEff");
            StartCoroutine(HideHotEff(fDur));
        }
    }

    System.Collections.IEnumerator HideHotEff(float fDur)
    {
        yield return new UnityEngine.WaitForSeconds(fDur);
        if (lblHot != null)
        {
            lblHot.gameObject.SetActive(false);
        }
    }

    private int GetMoneyCost()
    {
        CRecordMgrSys sys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        // The like-song record is keyed by the enum value. Its prop id is then matched by a linear
        // scan of the mart props, and 0 is returned when either lookup misses.
        ResLikeSong likeInfo = sys.GetRecord<ResLikeSong>(CRecordMgrSys.cIdxLikeSong, (int)eType);
        if(likeInfo != null)
        {
            RecordTable<ResMartProps> list = sys.LoadTable<ResMartProps>(CRecordMgrSys.cIdxMartProps);
            for(int i = 0; i<list.Count; i++)
            {
                ResMartProps item = list.GetRecord(i);
                if (item.iItemID == likeInfo.iPropID)
                {
                    return item.iMoneyCount;
                }
            }
        }
        return 0;
    }

    private int GetPointAdd()
    {
        CRecordMgrSys sys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        ResLikeSong likeInfo = sys.GetRecord<ResLikeSong>(CRecordMgrSys.cIdxLikeSong, (int)eType);
        if (likeInfo != null)
        {
            return likeInfo.iAddLikeNum;
        }
        return 0;
    }

    private void UpdateItemCount()
    {
        int nCount = 0;
        if (eType != ELikeType.EFree)
        {
            // Paid types count props of their mapped id in the bag, while the free type shows the
            // player's free like count. The count sprite is shown only when the count is above
            // zero.
            nCount = (int)CGameRoot.GetGameSystem<CBagSys>().PropCount(mLikeTypeResMap[eType]);
        }
        else
        {
            nCount = CGameRoot.GetGameSystem<PlayerSys>().self.FreeLikeCount;
        }
        lblPropCount.text = nCount.ToString();
        spritePropCount.gameObject.SetActive(nCount > 0);
    }

    private void InitItemData()
    {
        // Only paid types fill in the price, flower-count and heat labels; the free item leaves
        // them as they are.
        if (eType != ELikeType.EFree)
        {
            lblMoney.text = GetMoneyCost().ToString();
            lblLikeNum.text = string.Format("{0}朵", GetPointAdd().ToString());
            lblHot.text = string.Format("热度+{0}", GetPointAdd().ToString());
        }
        UpdateItemCount();
    }

    private System.Collections.IEnumerator StartCoolingDown()
    {
        mIsCooling = true;
        NGUITools.SetActive(spriteMask.gameObject, true);
        yield return null;
        float fTime = UnityEngine.Time.time;
        while ((UnityEngine.Time.time - fTime) <= 0.2f)
        {
            spriteMask.fillAmount = 1.0f - (UnityEngine.Time.time - fTime) / 0.2f;
            yield return null;
        }
        mIsCooling = false;
        spriteMask.fillAmount = 0;
    }
    void Update()
    {
        if (eType == ELikeType.EFree)
        {
            UInt64 songGid = CGameRoot.GetGameSystem<CSoundPlayBack>().SongGID;
            // A song id of 0 leaves mIsCooling and the labels unchanged for that frame.
            if (songGid == 0)
            {
                return;
            }
            long lastLikeTime = CSongLikeHelper.Instance.GetLastLikeTime(songGid);
            mIsCooling = lastLikeTime > 0 && DateTime.Now.Ticks - lastLikeTime < s_CoolDownTime;

            if (lblLeftTime != null)
            {
                lblLeftTime.gameObject.SetActive(mIsCooling);
            }
            if (mIsCooling)
            {
                long lDeltaTime = DateTime.Now.Ticks - lastLikeTime;
                // 600,000,000 ticks is one minute, so the whole minutes elapsed are subtracted
                // from 60. For example, 25.5 min elapsed truncates to 25 and leaves 35, and the
                // mask fill becomes 35/60, about 0.58.
                int lMinLeft = (int)(60 - lDeltaTime / 600000000);
                if (lMinLeft == 0)
                {
                    lMinLeft = 1;
                }
                spriteMask.fillAmount = (float)lMinLeft / 60;
                if (lblLeftTime != null)
                {
                    lblLeftTime.text = string.Format("{0}min", lMinLeft);
                }
            }
        }
    }
}

/*
 * Builds the gift list once when the page starts. Every gift record marked online becomes a
 * GiftItem under the grid, filled with its ids, price, bag count of its cost item, luxury
 * backgrounds and currency sprite, and its icon loads asynchronously. m_playerId must be set
 * before Start runs, because each item copies it at creation and later changes are not passed on.
 * One second after the build, a coroutine disables the grid's UIWidget. Reshow replays the page's
 * tween, and OnCloseFinish hands control back through the close delegate.
 */
using UnityEngine;
using System.Collections;

public class GiftPageUICtrl : CBaseUICtrl
{
    #region 成员变量
    public GameObject m_grid;
    public GameObject m_prefabGiftItem;
    public UIPlayTween m_btnBack;
    public TweenTransform m_tweenTrans;
    [System.NonSerialized]
    public ulong m_playerId;

    /// <summary>
    /// Set by whoever opens the page. OnCloseFinish calls it only when it is not null.
    /// </summary>
    public delegate void DelegateCloseGiftPage();
    public DelegateCloseGiftPage m_delegateCloseGiftPage = null;
    #endregion
    // Use this for initialization
    void Start()
    {
        InitItem();
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        ReleaseTexture();
    }

    #region 逻辑函数
    void InitItem()
    {
        CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (recordSys != null)
        {
            RecordTable<ResTable.ResGift> resTable = recordSys.LoadTable<ResTable.ResGift>(CRecordMgrSys.cIdxGift);
            for (int i = 0; i < resTable.Count; i++)
            {
                ResTable.ResGift data = (ResTable.ResGift)resTable.GetRecord(i);
                if (data.iIsOnline == 1)//判断是否已经上架
                {
                    GameObject obj = (GameObject)(GameObject.Instantiate(m_prefabGiftItem));
                    obj.transform.parent = m_grid.transform;
                    obj.transform.localScale = Vector3.one;
                    GiftItem item = obj.GetComponent<GiftItem>();
                    item.m_playerId = m_playerId;
                    item.m_giftId = data.iGiftID;
                    item.m_weekScore = data.iWeekScore;
                    item.m_popValue = data.iPopValue;

                    item.m_labelName.text = CUtility.TdrBytesToString(data.szName);
                    item.m_labelPrice.text = data.iPrice.ToString();

                    // The count badge appears only when the player already owns at least one cost
                    // item, which is what lets the popup send the gift without buying.
                    int intHaveItemCount = (int)CGameRoot.GetGameSystem<CBagSys>().PropCount(data.iCostItem);
                    item.m_labelItemCount.text = intHaveItemCount.ToString();
                    item.m_spriteItemCount.gameObject.SetActive(intHaveItemCount>0);

                    item.m_spriteLuxury.SetActive(data.iIsLuxury == 1);
                    if (data.iIsLuxury == 1)
                    {
                        item.m_bgSptite.spriteName = "bg2_yellow";
                        item.m_iconBG.spriteName = "bg_yellow";
                    }
                    else
                    {
                        item.m_bgSptite.spriteName = "bg2_red";
                        item.m_iconBG.spriteName = "bg_red";
                    }

                    // Pay type 1 means gold and any other value means diamond. GiftItem and the
                    // popup later read this sprite state as the currency.
                    if(data.iPayType == 1)
                    {
                        item.m_spriteGold.SetActive(true);
                        item.m_spriteDiamond.SetActive(false);
                    }
                    else
                    {
                        item.m_spriteGold.SetActive(false);
                        item.m_spriteDiamond.SetActive(true);
                    }

                    // The callback captures item, which is declared inside the loop body, so each
                    // load writes only to its own card. A null result leaves that icon empty.
                    CGameRoot.GetGameSystem<CResourceSys>().LoadInternalRes(ELoadType.Icon, string.Format("gift/{0}.png", item.m_giftId),
                            delegate(object res) {
                                if(res != null)
                                {
                                    item.m_textureIcon.mainTexture = (Texture)res;
                                }
                        });
                }
            }
            StartCoroutine(this.OnDisableWidget());
        }
    }

    public void Reshow()
    {
        m_tweenTrans.gameObject.SetActive(true);
        m_tweenTrans.Play(true);
    }

    #endregion
    #region 协程函数
    public IEnumerator OnDisableWidget()
    {
        yield return new WaitForSeconds(1f);
        m_grid.GetComponent<UIWidget>().enabled = false;
    }
    #endregion
    #region 回调函数
    public void OnCloseFinish()
    {
        if (m_delegateCloseGiftPage != null)
            m_delegateCloseGiftPage();
    }
    #endregion
}

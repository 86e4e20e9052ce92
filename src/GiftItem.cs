/*
 * A gift card in the gift list. GiftPageUICtrl.InitItem fills its labels, sprites and ids, and
 * clicking the card opens a GiftPopupUICtrl confirmation popup. OnClick copies the card's display
 * state and ids into the popup and gives it a close callback that writes the bag count of the
 * gift's cost item back onto this card. It then tints the popup's price according to
 * checkHaveEnoughMoney. The gold sprite's active state acts as the currency flag for both this
 * check and the popup's purchase.
 */
using UnityEngine;

public class GiftItem : MonoBehaviour
{
    #region 成员变量
    public UILabel m_labelName;
    public UILabel m_labelPrice;
    public UITexture m_textureIcon;
    public GameObject m_spriteGold;
    public GameObject m_spriteDiamond;
    public GameObject m_spriteLuxury;
    public GameObject m_prefabGiftPopupUI;
    public UISprite m_bgSptite;
    public UISprite m_iconBG;
    public UILabel m_labelItemCount;
    public UISprite m_spriteItemCount;

    /// <summary>
    /// These runtime-only values are assigned by the gift page when the card is created and are
    /// passed unchanged to the popup.
    /// </summary>
    [System.NonSerialized]
    public ulong m_playerId;
    [System.NonSerialized]
    public int m_giftId;
    [System.NonSerialized]
    public int m_popValue;
    [System.NonSerialized]
    public int m_weekScore;
    #endregion

    #region 生命周期
    // Use this for initialization
    void Start()
    {
    }
    #endregion

    public void OnClick()
    {
        GameObject goPopupUI = GameObject.Instantiate(m_prefabGiftPopupUI) as GameObject;
        // The popup is attached four transform levels above this card, so the card must sit at
        // least that deep in the hierarchy.
        goPopupUI.transform.parent = transform.parent.parent.parent.parent.transform;
        goPopupUI.transform.localPosition = Vector3.one;
        goPopupUI.transform.localScale = Vector3.one;
        GiftPopupUICtrl ctrl = goPopupUI.GetComponent<GiftPopupUICtrl>();
        ctrl.m_labelName.text = m_labelName.text;
        ctrl.m_textureIcon.mainTexture = m_textureIcon.mainTexture;
        ctrl.m_spriteGold.SetActive(m_spriteGold.activeSelf);
        ctrl.m_spriteDiamond.SetActive(m_spriteDiamond.activeSelf);
        ctrl.m_labelPrice.text = m_labelPrice.text;
        ctrl.m_lablePop.text = "+"+m_popValue + "点";
        ctrl.m_playerId = m_playerId;
        ctrl.m_giftId = m_giftId;
        ctrl.m_popValue = m_popValue;
        ctrl.m_weekScore = m_weekScore;

        ResTable.ResGift record = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.ResGift>(CRecordMgrSys.cIdxGift, m_giftId);
        if(record != null)
        {
            ctrl.m_addTreasure.text = "+"+record.iAddTreasure.ToString();
        }
        // Runs when the popup closes, so this card shows any cost item bought or spent while the
        // popup was open. A gift missing from the table leaves the card as it is.
        ctrl.closeDelegate = delegate()
        {
            ResTable.ResGift staggerRes = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.ResGift>(CRecordMgrSys.cIdxGift, m_giftId);
            if(staggerRes != null)
            {
                int intCount = (int)CGameRoot.GetGameSystem<CBagSys>().PropCount(staggerRes.iCostItem);
                m_labelItemCount.text = intCount.ToString();
                m_spriteItemCount.gameObject.SetActive(intCount>0);
            }
        };

        if(m_spriteLuxury.activeSelf)
        {
            ctrl.m_iconBG.spriteName = "bg_yellow";
        }
        else
        {
            ctrl.m_iconBG.spriteName = "bg_red";
        }

        if(checkHaveEnoughMoney())
        {
            UIWidget widget = ctrl.m_labelPrice.GetComponent<UIWidget>();
            if(widget != null)
            {
                Color c = new Color(0.9f, 0.85f, 0.007f);
                widget.color = c;
            }
        }
        else
        {
            UIWidget widget = ctrl.m_labelPrice.GetComponent<UIWidget>();
            if(widget != null)
            {
                Color c = new Color(1.0f, 0.0f, 0.0f);
                widget.color = c;
            }
        }
    }

    /// <summary>
    /// Uses gold when the gold sprite is active and diamond otherwise, and parses the price label
    /// as an int, so the label must hold a plain integer. With no PlayerSys it returns false.
    /// Example: price "50", gold active and 40 gold gives false.
    /// </summary>
    private bool checkHaveEnoughMoney()
    {
        bool havEnough = false;
        PlayerSys sys = CGameRoot.GetGameSystem<PlayerSys>();
        if (sys != null)
        {
            if ((m_spriteGold.activeSelf && sys.self.gold >= int.Parse(m_labelPrice.text))
                || (!m_spriteGold.activeSelf && sys.self.diamond >= int.Parse(m_labelPrice.text) ))
            {
                havEnough = true;
            }
        }
        return havEnough;
    }
}

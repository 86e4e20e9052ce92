/*
 * Fills one slot of an award list. Love points, gold, diamonds and experience show the shared
 * sprite with a fixed name. Equipment and gift or prop awards hide that sprite and show a texture
 * instead. That texture is loaded asynchronously from an icon path built from the record ID, and a
 * grade badge is set from the record's level. The quantity text is written separately by
 * setAwardUnit, which works with any of the update methods.
 */
using UnityEngine;

public class AwardItemCtrl : CBaseUICtrl
{
    /// <summary>
    /// Its values match the raw unitType numbers that setAwardUnit compares against: 1 for a count
    /// and 2 for days.
    /// </summary>
    public enum AWARD_UNIT_TYPE
    {
        AUT_COUNT = 1,
        AUT_DAY = 2,
    }

    public UISprite m_levelSprite;

    public UISprite m_awardSprite;
    public UISprite m_bgSprite;
    public UITexture m_awardTex;
    public UILabel m_count;
    public UILabel m_awardName;
    public GameObject m_effect;
    public UISprite m_shineSprite;
    public UISprite m_gradeLevel;
    /// <summary>
    /// Each updateEquipAward call replaces this with a new request list, and the load callback
    /// releases that list once the icon arrives.
    /// </summary>
    private CLoadReqList mLoadReqList;

    // Use this for initialization
    void Start()
    {

    }
    // Update is called once per frame
    void Update()
    {

    }
    public void updateLovePointAward()
    {
        m_awardTex.active = false;
        m_awardName.text = "爱心积分";
        m_awardSprite.active = true;
        m_awardSprite.spriteName = "star";
    }

    public void updateGoldAward()
    {
        m_awardTex.active = false;
        m_awardName.text = "金币";
        m_awardSprite.active = true;
        m_awardSprite.spriteName = "Gold1";
    }

    public void updateDiamondAward()
    {
        m_awardTex.active = false;
        m_awardName.text = "钻石";
        m_awardSprite.active = true;
        m_awardSprite.spriteName = "Diamond1";
    }

    /// <summary>
    /// No spriteName is assigned here, so the sprite keeps whatever name it had from an earlier
    /// call or from the prefab.
    /// </summary>
    public void updateExpAward()
    {
        m_awardTex.active = false;
        m_awardName.text = "经验";
        m_awardSprite.active = true;
    }

    public void updateEquipAward(int itmeID)
    {
        m_awardSprite.active = false;
        m_awardTex.active = true;
        CRecordMgrSys recordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (recordMgrSys != null)
        {
            // Equipment records are read from table 4. On a missing record the method returns
            // after the sprite has been hidden and the texture shown, so the texture keeps its
            // previous image.
            ResTable.ResEquip desceqip = recordMgrSys.GetRecord<ResTable.ResEquip>(4, itmeID);
            if (desceqip == null)
            {
                Debug.Log("[initAwardList] desceqip == null");
                return;
            }
            m_awardName.text =  CUtility.TdrBytesToString(desceqip.szName);
            CResourceSys sys = CGameRoot.GetGameSystem<CResourceSys>();
            // The callback takes only the first loaded object and assigns it when it is non-null.
            // It releases the list either way.
            mLoadReqList = new CLoadReqList("CShopIcon", delegate(CLoadReqList list)
            {
                Texture tempTex = (Texture)list.mList[0].mObject;
                if (tempTex != null)
                {
                    m_awardTex.mainTexture = tempTex;
                }
                list.Release();
            });
            string url = "item/" + itmeID.ToString() + ".png";
            CLoadReq req = CLoadReq.ForInternal(ELoadType.Icon, url);
            req.mPriority = ELoadPriority.Low;
            mLoadReqList.AddLoadRequest(req);

            // The grade badge is set before the load list is submitted. It looks up the same
            // equipment record again by ID.
            setEquipGradeLevel(m_gradeLevel, itmeID);

            sys.AddLoadRequestList(mLoadReqList);
        }
    }

    private void setEquipGradeLevel(UISprite sprite, int equipID)
    {
        ResTable.ResEquip resEquip = CGameSystem.RecordSys.GetRecord<ResTable.ResEquip>(
                4, equipID);
        if (resEquip == null)
        {
            return;
        }
        setGrade(sprite, resEquip.iLevel);
    }

    public void updateGiftAndItem(int id, int awardType)
    {
        m_awardSprite.active = false;
        m_awardTex.active = true;
        CRecordMgrSys recordMgrSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (recordMgrSys == null)
        {
            return;
        }
        // Prop records come from table 32 through CGameSystem.RecordSys; the recordMgrSys fetched
        // above is only tested for null.
        ResTable.ResProp resGift = CGameSystem.RecordSys.GetRecord<ResTable.ResProp>(
                32, id);
        if (resGift == null)
        {
            return;
        }
        setItemGradeLevel(m_gradeLevel, id);
        m_awardName.text = CUtility.TdrBytesToString(resGift.szName);
        // For example, an iPropID of 1005 gives "gift/1005.png", and an awardType of 8 switches
        // this to "item/1005.png".
        string url = string.Format("gift/{0}.png", resGift.iPropID);
        if (awardType == 8)
        {
            url = string.Format("item/{0}.png", resGift.iPropID);
        }

        CGameRoot.GetGameSystem<CResourceSys>().LoadInternalRes(ELoadType.Icon, url, delegate(object obj)
        {
            if (obj != null)
            {
                m_awardTex.mainTexture = (Texture)obj;
            }
        });
    }

    private void setItemGradeLevel(UISprite sprite, int itemID)
    {
        ResTable.ResProp resProp = CGameSystem.RecordSys.GetRecord<ResTable.ResProp>(
                                      32, itemID);
        if (resProp == null)
        {
            return;
        }
        setGrade(sprite, resProp.iLevel);
    }



    /// <summary>
    /// Grades 1 to 4 map to the sprites "s", "a", "b" and "c", so grade 2 shows "a". Any other
    /// value, such as 0 or 5, hides the badge.
    /// </summary>
    private void setGrade(UISprite go, int grade)
    {
        go.active = true;
        switch (grade)
        {
            case 1:
                go.spriteName = "s"; break;
            case 2:
                go.spriteName = "a"; break;
            case 3:
                go.spriteName = "b"; break;
            case 4:
                go.spriteName = "c"; break;
            default:
                go.active = false;
                break;
        }
    }

    /// <summary>
    /// For example, unitType 1 with count 5 shows "X5". unitType 2 with count 7 shows "7天", and
    /// with 0 or a negative count it shows "永久". Any other unitType leaves the label unchanged.
    /// </summary>
    public void setAwardUnit(byte unitType, int count)
    {
        if (unitType == 1)
        {
            m_count.text = "X" + count.ToString();
        }
        else if (unitType == 2)
        {
            if (count > 0)
            {
                m_count.text = count.ToString() + "天";
            }
            else
            {
                m_count.text = "永久";
            }
        }
    }
}

/*
 * Drives the noble (VIP) screen. SysEnter instantiates the main prefab, wires its buttons and drag
 * handler, and ShowUI fills the level badge, the recharge progress toward the next level and a
 * privilege page, all read from the VIP privilege table. The privilege page can be moved between
 * levels 1 and 12 by buttons or a horizontal drag, and each step reruns ShowPrivilegeUI. Two
 * network notifications update the current level and the total recharged diamonds, and redraw the
 * screen if it is open. A level-up notification opens a separate prefab that steps through every
 * gained level, showing a tip and then that level's gift panel.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ResData = ResTable.ResVipPrivilege;
using ResPrivilege = ResTable.ResVipPrivilegeOne;

/// <summary>
/// 贵族系统（贵族奖励）
/// </summary>
public class NobleSys : CGameSystem, IDargCallback
{
    /// <summary>
    /// Levels 1 to 9 show as plain VIP with their own number. Levels 10 to 12 show as the higher
    /// tier, numbered from 1 by subtracting s_nVipLowMax, so level 11 displays as 2.
    /// </summary>
    public const int s_nVipLowMin = 1;
    public const int s_nVipLowMax = 9;
    public const int s_nVipHighMin = 10;
    public const int s_nVipHighMax = 12;

    readonly string m_strPerfabPath = "UI/Noble/Noble";
    NobleCtrl m_MainUICtrl = null;          // 主界面

    readonly string m_strLevelUpPerfabPath = "UI/Noble/VipLevelUp";
    VipLevelUpCtrl m_LevelUpUICtrl = null;  // 升级界面

    /// <summary>
    /// Read from PlayerSys on entry and overwritten by every level-change notification; 0 means no
    /// VIP badge is shown.
    /// </summary>
    int m_nVipLevel;                // 当前贵族等级（VIP等级）
    /// <summary>
    /// Written only by the total-charge attribute notification, so until one arrives it keeps its
    /// last value, which starts at 0.
    /// </summary>
    int m_nRechargeDiamond;         // 当前总充值钻石数（属性）
    /// <summary>
    /// Level whose privileges are on screen. The paging handlers keep it within 1..12, and once the
    /// player pages it no longer follows m_nVipLevel.
    /// </summary>
    int m_nShowPrivilegeLevel;      // 显示哪个贵族的特权

    /// <summary>
    /// Walks from the old level plus one up to m_nVipLevel, with one level-up popup per step.
    /// </summary>
    int m_nCurLevelUpShowLevel;     // 升级后，要显示哪级的特权

    /// <summary>
    /// Bounds the scan of astPresents. Only entries with a nonzero iType are shown, and no more
    /// than s_nVipHighMin (ten) of them, since that is the cap the fill loops use.
    /// </summary>
    const int m_nMaxPrivilegeCount = 20;    // 某级的特权总项数（及礼物格子总数）
    /// <summary>
    /// Set on each drag that passes the cooldown check, and compared with DateTime.Now to enforce
    /// the 800 ms gap in OnDrag.
    /// </summary>
    DateTime m_dtLastDrag = DateTime.Now;       // 上次拖拽

    public override bool SysEnter()
    {
        // 显示主界面
        GameObject goRes = Resources.Load(m_strPerfabPath, typeof(GameObject)) as GameObject;
        GameObject goUIInst = UnityEngine.Object.Instantiate(goRes) as GameObject;
        m_MainUICtrl = goUIInst.GetComponentInChildren<NobleCtrl>();

        // 监听控件事件
        ListenAllEvent();

        // 显示信息
        m_nVipLevel = (int)CGameRoot.GetGameSystem<PlayerSys>().self.VIP;
        // ShowUI uses the level read just above, together with whatever m_nRechargeDiamond
        // currently holds.
        ShowUI();
        return true;
    }

    public override IEnumerator SysEnterCo()
    {
        // Waits one frame before repositioning the detail table, so it lays out the content that
        // ShowUI filled during SysEnter.
        yield return null;

        m_MainUICtrl.m_Tab_Detail.Reposition();
        yield break;
    }

    public override void SysLeave()
    {
        if (m_MainUICtrl != null)
        {
            m_MainUICtrl.ReleaseTexture();
            UnityEngine.Object.Destroy(m_MainUICtrl.gameObject);
            m_MainUICtrl = null;
        }

        // Drops the icons loaded for gift nodes on both the main and the level-up panels, because
        // both load into the Noble pool.
        CGameSystem.ResourceSys.UnLoadIconPool(EIconPoolType.Noble);
    }

    public override SEventData[] GetEventMap()
    {
        // Maps the two server notifications that change what this screen shows to their handlers.
        SEventData[] aData =
        {
            new SEventData(csproto.csprotoMacros.CS_NOTIFY_ATTR_VALUE, OnNetNotify_AttributeValue),
            new SEventData(csproto.csprotoMacros.CS_NOTIFY_VIP_LEVEL_CHANGE, OnNetResponse_VipLevelChange)
        };
        return aData;
    }

    void ListenAllEvent()
    {
        if (m_MainUICtrl == null)
            return;

        EventDelegate.Set(m_MainUICtrl.m_Btn_Return.onClick, OnBtnClick_Return);

        m_MainUICtrl.m_EL_Btn_Left.onClick = OnBtnClick_Left;
        m_MainUICtrl.m_EL_Btn_Right.onClick = OnBtnClick_Right;

        m_MainUICtrl.m_EL_Btn_Recharge.onClick = OnBtnClick_Recharge;

        // The drag component calls OnDrag on this instance through IDargCallback.
        m_MainUICtrl.m_Drag.DargCallback = this;
    }

    /// VIP等级变化（升级时触发）
    bool OnNetResponse_VipLevelChange(IEvent evt)
    {
        var recvEvt = evt as CNetSysEvent;
        var msg = recvEvt.mMsg.stBody.stNotifyVipLevelChange;

        // Stored before the range check, so an out-of-range level stays in m_nVipLevel even though
        // nothing is redrawn.
        m_nVipLevel = msg.wNewLevel;
       
        if (m_nVipLevel > s_nVipHighMax)
        {
            CGameSystem.Log(ELogLevel.Error, ELogTag.Vip, "OnNetResponse_VipLevelChange viplevel=" + m_nVipLevel);
            return false;
        }

        // Redraws only while the main screen exists; the level-up popup below opens either way.
        if (m_MainUICtrl)
        {
            ShowUI();
        }

        // 升级
        if (msg.wNewLevel > msg.wOldLevel)
        {
            // Example: old level 2 and new level 5 show level 3 first, and OnBtnClick_LevelUpClose
            // then steps through 4 and 5.
            m_nCurLevelUpShowLevel = msg.wOldLevel + 1;
            ShowLevelUp();
        }
        return false;
    }

    /// <summary>
    ///  收到属性变更
    /// </summary>
    bool OnNetNotify_AttributeValue(IEvent evt)
    {
        var recvEvt = evt as CNetSysEvent;
        var notifyAttrValue = recvEvt.mMsg.stBody.stAttrValue;

        var attrType = notifyAttrValue.wAttrType;

        // Only the total charged diamonds attribute is tracked; every other attribute type is
        // ignored.
        switch (attrType)
        {
            case (ushort)csproto.csprotoMacros.CS_ATTR_TYPE_TOTAL_CHARGE_DIAMOND:
                {
                    m_nRechargeDiamond = notifyAttrValue.iAttrValue;

                    // 更新显示
                    if (m_MainUICtrl)
                    {
                        ShowUI();
                    }
                }
                break;
            default:
                break;
        }

        return false;
    }

    /// 显示界面
    void ShowUI()
    {
        if (m_MainUICtrl == null)
            return;

        //
        // 显示贵族等级
        //
        if (m_nVipLevel == 0)
        {
            // VIP 0
            m_MainUICtrl.m_Spt_Vip_Icon.gameObject.SetActive(false);
            m_MainUICtrl.m_Spt_Svip_Icon.gameObject.SetActive(false);
        }
        else if (m_nVipLevel >= s_nVipLowMin && m_nVipLevel <= s_nVipLowMax)
        {
            // VIP [1,9]
            m_MainUICtrl.m_Spt_Vip_Icon.gameObject.SetActive(true);
            m_MainUICtrl.m_Lab_Vip_Level.text = m_nVipLevel.ToString();

            m_MainUICtrl.m_Spt_Svip_Icon.gameObject.SetActive(false);
        }
        else if (m_nVipLevel >= s_nVipHighMin && m_nVipLevel <= s_nVipHighMax)
        {
            // VIP [10,12] -> SVIP

            m_MainUICtrl.m_Spt_Vip_Icon.gameObject.SetActive(false);

            m_MainUICtrl.m_Spt_Svip_Icon.gameObject.SetActive(true);
            // Example: level 12 gives 12 - 9 = 3.
            m_MainUICtrl.m_Lab_Svip_Level.text = (m_nVipLevel - s_nVipLowMax).ToString();
        }
        else
        {
            CGameSystem.Log(ELogLevel.Error, ELogTag.Vip, "ShowUI() Vip Level " + m_nVipLevel);
            return;
        }

        // 读取贵族配置表
        RecordTable<ResData> tabResVipPrivilege = CGameSystem.RecordSys.LoadTable<ResData>((int)CRecordMgrSys.cIdxVip);
        if (tabResVipPrivilege == null)
        {
            CGameSystem.Log(ELogLevel.Error, ELogTag.Vip, "ShowUI() tabResVipPrivilege is null");
            return;
        }

        // 进度条
        m_MainUICtrl.m_Lab_Text1.text = (m_nRechargeDiamond > 0) ? "再充" : "充值";
        // Privileges of level n sit at table index n-1, so record m_nVipLevel belongs to the next
        // level and its iNeedCharge is the total needed to reach it. On the last row no such
        // record exists, so the progress widgets keep their old values and an error is logged.
        if (m_nVipLevel < tabResVipPrivilege.Count)
        {
            ResData curRecord = tabResVipPrivilege.GetRecord(m_nVipLevel);
            // Example: level 3 with 500 diamonds charged, where record 3 needs 1000, gives the
            // label 500, the text 500/1000 and a fill of 0.5. If the charge already meets the
            // requirement, the label shows "-" and an error is logged.
            int nNeedToNextLevel = curRecord.iNeedCharge - m_nRechargeDiamond;
            if (nNeedToNextLevel > 0)
            {
                m_MainUICtrl.m_Lab_Diamond_Num.text = nNeedToNextLevel.ToString();
            }
            else
            {
                CGameSystem.Log(ELogLevel.Error, ELogTag.Vip, "now vip level " + m_nVipLevel + ", Dia " + m_nRechargeDiamond + ", Left" + curRecord.iNeedCharge);
                m_MainUICtrl.m_Lab_Diamond_Num.text = "-";
            }

            // 下一等级名字
            m_MainUICtrl.m_Lab_NextLevelName.text = TransToTitle(m_nVipLevel + 1);

            // 进度条文字
            m_MainUICtrl.m_Lab_Progress.text = m_nRechargeDiamond.ToString() + "/" + curRecord.iNeedCharge.ToString();

            // 进度条填充
            float fValue = (float)m_nRechargeDiamond / curRecord.iNeedCharge;
            m_MainUICtrl.m_Spt_Progress_Top.fillAmount = fValue;
        }
        else
        {
            CGameSystem.Log(ELogLevel.Error, ELogTag.Vip, "ShowUI() tabResVipPrivilege.Count = " + tabResVipPrivilege.Count);
        }


        //// 显示特权信息
        m_nShowPrivilegeLevel = (m_nVipLevel > 0) ? m_nVipLevel : 1;        // vip0 显示贵族1的特权
        ShowPrivilegeUI();
    }

    /// 显示贵族特权
    void ShowPrivilegeUI()
    {
        // 读取贵族配置表
        RecordTable<ResData> tabResVipPrivilege = CGameSystem.RecordSys.LoadTable<ResData>((int)CRecordMgrSys.cIdxVip);

        // Level 1 reads record 0.
        ResData curRecord = tabResVipPrivilege.GetRecord(m_nShowPrivilegeLevel - 1);

        // 显示当前贵族等级
        m_MainUICtrl.m_Lab_Title.text = TransToTitle(m_nShowPrivilegeLevel) + "特权";

        // 拼接特权描述
        int nOrder = 1;
        string strContent = string.Empty;
        // iExtrude is a one-based index into astPrivileges. When it is nonzero, that privilege is
        // written first inside the colour tag and skipped in the loop, so it appears only once.
        if (curRecord.iExtrude != 0)
        {
            strContent += string.Format("[DF9C31]特权1: ", nOrder++) + OutputPrivilegeText(ref curRecord.astPrivileges[curRecord.iExtrude - 1]) + "[-]";
        }
        // Only the first eight privilege slots are read. Slots with iType 0 are empty and skipped,
        // and nOrder advances once per written entry.
        for (int i = 0; i < 8; i++)
        {
            if (curRecord.astPrivileges[i].iType == 0)
                continue;

            if (i == curRecord.iExtrude - 1)
                continue;

            strContent += string.Format("特权{0}: ", nOrder++) + OutputPrivilegeText(ref curRecord.astPrivileges[i]);
        }
        m_MainUICtrl.m_Lab_Content.text = strContent;

        // 显示该级的礼品
        m_MainUICtrl.ClearGift();
        int nShowGiftCount = 0;
        for (int i = 0; i < m_nMaxPrivilegeCount; ++i )
        {
            // 数量是否达到上限
            if (curRecord.astPresents[i].iType == 0)
                continue;

            if (nShowGiftCount >= s_nVipHighMin)
                break;

            // Gifts are packed into consecutive nodes in table order, so the node index falls
            // behind i whenever empty entries are skipped.
            int nCurNodeId = nShowGiftCount;
            m_MainUICtrl.m_Spr_GiftNode[nCurNodeId].gameObject.SetActive(true);
            m_MainUICtrl.ShowGiftNode(nCurNodeId, curRecord.astPresents[i]);

            // 装备图标需单独加载
            if (curRecord.astPresents[i].iType == 7 ||
                curRecord.astPresents[i].iType == 8 ||
                curRecord.astPresents[i].iType == 9 
                )
            {
                // Reads the item ID that ShowGiftNode stored for this node, so it must come after
                // that call. The texture path becomes item/<id>.png in the Noble pool.
                int nCurEquipID = m_MainUICtrl.m_nEquipID[nCurNodeId];
                string szImagePath = "item/" + nCurEquipID.ToString() + ".png";

                ResourceSys.LoadIcon(EIconPoolType.Noble, szImagePath, (Texture2D texture) =>
                {
                    // The load completes later, when the screen may be gone or the page may have
                    // changed. So the node is found by equip ID rather than by the captured index,
                    // and the first matching node among the first ten gets the texture.
                    if (m_MainUICtrl == null)
                        return;

                    for(int j=0;j<s_nVipHighMin;++j)
                    {
                        if(m_MainUICtrl.m_nEquipID[j] == nCurEquipID)
                        {
                            m_MainUICtrl.m_Txt_Gift[j].mainTexture = texture;
                            m_MainUICtrl.m_Txt_Gift[j].gameObject.SetActive(true);
                            break;
                        }
                    }
                });
            }
            nShowGiftCount++;
        }

        // 显示切换按钮
        m_MainUICtrl.ShowGoLeft(m_nShowPrivilegeLevel > 1);
        m_MainUICtrl.ShowGoRight(m_nShowPrivilegeLevel < s_nVipHighMax);

        // 自动定位
        m_MainUICtrl.m_Tab_Gift.Reposition();
        m_MainUICtrl.m_Tab_Detail.Reposition();
    }
    
    /// 特权输出文本
    string OutputPrivilegeText(ref ResPrivilege privilegeOne)
    {
        // Each known type gives one line followed by a blank line, with iParam1 as the amount.
        // Unknown types contribute nothing.
        switch (privilegeOne.iType)
        {
            case (int)ResTable.EResVipPrivilegeType.RES_VIP_PRIVILEGE_TYPE_FREE_LIKE_SONG_COUNT:
                return string.Format("每日免费鲜花数+{0}\n\n", privilegeOne.iParam1);
            case (int)ResTable.EResVipPrivilegeType.RES_VIP_PRIVILEGE_TYPE_BONUS_EXP:
                return string.Format("单局游戏经验加成{0}%\n\n", privilegeOne.iParam1);
            case (int)ResTable.EResVipPrivilegeType.RES_VIP_PRIVILEGE_TYPE_FELLOW_LIMIT:
                return string.Format("游戏好友人数上限+{0}\n\n", privilegeOne.iParam1);
            case (int)ResTable.EResVipPrivilegeType.RES_VIP_PRIVILEGE_TYPE_DAILY_TASK_GOLD_EXTRA:
                return string.Format("完成日常任务奖励额外金币+{0}\n\n", privilegeOne.iParam1);
            case (int)ResTable.EResVipPrivilegeType.RES_VIP_PRIVILEGE_TYPE_AWARD_TASK_REFRESH_COUNT:
                return string.Format("每日悬赏任务完成次数+{0}\n\n", privilegeOne.iParam1);
            case (int)ResTable.EResVipPrivilegeType.RES_VIP_PRIVILEGE_TYPE_VIP_AWARTAR:
                return "开放贵族专属限定时装\n\n";
            case (int)ResTable.EResVipPrivilegeType.RES_VIP_PRIVILEGE_TYPE_VIP_ROOM:
                return "开启贵族专属房间\n\n";
            default:
                break;
        }
        return string.Empty;
    }

    /// 返回
    void OnBtnClick_Return()
    {
        CGameRoot.SwitchToState(EStateType.MainPage);
    }

    /// 切换左边
    void OnBtnClick_Left(GameObject click)
    {
        // Clamps at level 1, so an extra left click or drag just redraws level 1.
        m_nShowPrivilegeLevel -= 1;
        if (m_nShowPrivilegeLevel <= 1)
        {
            m_nShowPrivilegeLevel = 1;
        }

        ShowPrivilegeUI();
    }

    /// 切换右边
    void OnBtnClick_Right(GameObject click)
    {
        // Clamps at level 12 in the same way.
        m_nShowPrivilegeLevel += 1;
        if (m_nShowPrivilegeLevel >= s_nVipHighMax)
        {
            m_nShowPrivilegeLevel = s_nVipHighMax;
        }

        ShowPrivilegeUI();
    }

    /// 充值
    void OnBtnClick_Recharge(GameObject click)
    {
        CGameRoot.GetGameSystem<BuyTokenSys>().Show(ETokenType.BuyDiamond);
    }

    //
    // 升级界面
    //

    /// 显示升级界面
    void ShowLevelUp()
    {
        // Each call instantiates a new popup. The previous one is destroyed in
        // OnBtnClick_LevelUpClose before it calls this again.
        GameObject goRes = Resources.Load(m_strLevelUpPerfabPath, typeof(GameObject)) as GameObject;
        GameObject goUIInst = UnityEngine.Object.Instantiate(goRes) as GameObject;
        m_LevelUpUICtrl = goUIInst.GetComponentInChildren<VipLevelUpCtrl>();

        // 显示等级界面
        m_LevelUpUICtrl.m_Spt_Tip.gameObject.SetActive(true);
        m_LevelUpUICtrl.m_EL_TipConfirm.onClick = OnBtnClick_LevelUpConfirm;

        m_LevelUpUICtrl.m_Sou_LevelUp.PlayAudio();

        // Hides all nine digit sprites, which both tiers reuse: level 5 lights index 4 and level
        // 11 lights index 1.
        for (int i = 0; i < s_nVipLowMax; ++i)
        {
            m_LevelUpUICtrl.m_Spt_Num[i].gameObject.SetActive(false);
        }

        if (m_nCurLevelUpShowLevel >= s_nVipLowMin && m_nCurLevelUpShowLevel <= s_nVipLowMax)
        {
            m_LevelUpUICtrl.m_Spt_Vip.gameObject.SetActive(true);
            m_LevelUpUICtrl.m_Spt_Svip.gameObject.SetActive(false);

            m_LevelUpUICtrl.m_Spt_Num[m_nCurLevelUpShowLevel - s_nVipLowMin].gameObject.SetActive(true);
        }
        else if (m_nCurLevelUpShowLevel >= s_nVipHighMin && m_nCurLevelUpShowLevel <= s_nVipHighMax)
        {
            m_LevelUpUICtrl.m_Spt_Vip.gameObject.SetActive(false);
            m_LevelUpUICtrl.m_Spt_Svip.gameObject.SetActive(true);

            m_LevelUpUICtrl.m_Spt_Num[m_nCurLevelUpShowLevel - s_nVipHighMin].gameObject.SetActive(true);
        }
    }

    /// 点击了升级界面的确认按钮
    void OnBtnClick_LevelUpConfirm(GameObject click)
    {
        // 关闭升级界面
        m_LevelUpUICtrl.m_Spt_Tip.gameObject.SetActive(false);

        // 显示特权界面
        m_LevelUpUICtrl.m_Spt_Gift.gameObject.SetActive(true);

        // [使用新数据] 读取贵族配置表
        CRecordMgrSys ResSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        RecordTable<ResData> tabResVipPrivilege = ResSys.LoadTable<ResData>((int)CRecordMgrSys.cIdxVip);

        // 显示当前贵族等级
        m_LevelUpUICtrl.m_Lab_GiftTitle.text = TransToTitle(m_nCurLevelUpShowLevel) + "特权";

        // 关闭特权界面按钮
        m_LevelUpUICtrl.m_EL_GiftConfirm.onClick = OnBtnClick_LevelUpClose;

        // 显示该级的特权
        ResData curRecord = tabResVipPrivilege.GetRecord(m_nCurLevelUpShowLevel - 1);
        // Same gift fill as in ShowPrivilegeUI, but for m_nCurLevelUpShowLevel and without
        // activating node objects here.
        m_LevelUpUICtrl.ClearGift();
        int nShowGiftCount = 0;
        for (int i = 0; i < m_nMaxPrivilegeCount; ++i)
        {
            // 数量是否达到上限
            if (curRecord.astPresents[i].iType == 0)
                continue;

            if (nShowGiftCount >= s_nVipHighMin)
                break;

            int nCurNodeId = nShowGiftCount;
            m_LevelUpUICtrl.ShowGiftNode(nCurNodeId, curRecord.astPresents[i]);

            // 装备图标需单独加载
            if (curRecord.astPresents[i].iType == 7 ||
                curRecord.astPresents[i].iType == 8 ||
                curRecord.astPresents[i].iType == 9)
            {
                int nCurEquipID = m_LevelUpUICtrl.m_nEquipID[nCurNodeId];
                string szImagePath = "item/" + nCurEquipID.ToString() + ".png";

                ResourceSys.LoadIcon(EIconPoolType.Noble, szImagePath, (Texture2D texture) =>
                {
                    if (m_LevelUpUICtrl == null)
                        return;

                    for (int j = 0; j < s_nVipHighMin; ++j)
                    {
                        if (m_LevelUpUICtrl.m_nEquipID[j] == nCurEquipID)
                        {
                            m_LevelUpUICtrl.m_Txt_Gift[j].mainTexture = texture;
                            m_LevelUpUICtrl.m_Txt_Gift[j].gameObject.SetActive(true);
                            break;
                        }
                    }
                });
            }
            nShowGiftCount++;
        }
    }

    /// 点击了特权界面的确认按钮
    void OnBtnClick_LevelUpClose(GameObject click)
    {


        if (m_LevelUpUICtrl != null)
        {
            UnityEngine.Object.Destroy(m_LevelUpUICtrl.gameObject);
            m_LevelUpUICtrl = null;
        }

        // 如有，显示下个
        if (m_nCurLevelUpShowLevel < m_nVipLevel)
        {
            m_nCurLevelUpShowLevel += 1;
            ShowLevelUp();
        }
    }


    /// VIP等级<1:-，>=1且<=9:贵族X~>=10且<=12:黄金贵族Y
    string TransToTitle(int nVipLevel)
    {
        // Examples: 0 gives "-", 4 gives 贵族4, 10 gives 黄金贵族1, and 13 gives "-".
        if (nVipLevel < s_nVipLowMin)
            return "-";

        if (nVipLevel >= s_nVipLowMin && nVipLevel <= s_nVipLowMax)
            return "贵族" + nVipLevel.ToString();

        if (nVipLevel >= s_nVipHighMin && nVipLevel <= s_nVipHighMax)
            return "黄金贵族" + (nVipLevel - s_nVipLowMax).ToString();

        return "-";
    }

    public void OnDrag(Vector2 delta)
    {
        // 拖拽冷却
        if ((DateTime.Now - m_dtLastDrag).TotalMilliseconds < 800)
            return;
        // Updated before the distance checks, so even a rejected small drag restarts the 800 ms
        // wait.
        m_dtLastDrag = DateTime.Now;
      
        const float mDistanceX = 20.0f;
        // A drag needs at least 20 units horizontally and more horizontal than vertical movement.
        // Dragging right (positive x) goes to the lower level and dragging left to the higher one.
        if (Math.Abs(delta.x) < mDistanceX || (Math.Abs(delta.x) < Math.Abs(delta.y)))
        {
            return;
        }

        if (delta.x > 0)
        {
            OnBtnClick_Left(null);
        }
        else
        {
            OnBtnClick_Right(null);
        }
    }
}

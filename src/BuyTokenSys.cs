/*
 * Runs the in-game currency purchase flow. Entering the system loads a Midas config asset and
 * passes its values to the platform layer. Buying diamonds goes to the platform pay call with the
 * player's level. Gold and energy open a prefab window whose list is built from mart-money table
 * rows of that currency. Clicking a row checks the player's diamonds, asks for confirmation and
 * sends a buy-money request with the row's id. The reply arrives through the event map and is
 * shown in a message box, while the static Check methods compare a cost with the player's balance
 * and offer the purchase window when the player is short.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using ResTable;
using UnityEngine;
using System.IO;
using System;

//购买系统
public class BuyTokenSys : CGameSystem
{
    /// <summary>
    /// Resources paths of the window prefabs that ShowCo instantiates, one for each token type.
    /// </summary>
    public const string cDiamondUIPerfabPath = "UI/BuyToken/BuyDiamond";
    public const string cGoldUIPerfabPath = "UI/BuyToken/BuyGold";
    public const string cEnergyUIPerfabPath = "UI/BuyToken/BuyEnergy";
    /// <summary>
    /// Resources path of the serialized config that LoadMidasCfg reads.
    /// </summary>
    private const string cMidasCfgPath = "Config/MidasCfg";
    /// <summary>
    /// root is the instantiated window and mUICtrl is the controller found under it; ShowCo
    /// replaces both each time it runs, and Hide destroys them.
    /// </summary>
    GameObject root = null;
    BuyTokenController mUICtrl = null;

    public override SEventData[] GetEventMap()
    {
        // Routes the buy-money response message to OnNetResponse_MartBuyMoney.
        return new SEventData[] 
        {
            new SEventData(csproto.csprotoMacros.CS_RES_MART_BUY_MONEY, OnNetResponse_MartBuyMoney)
        };
    }

    void LoadMidasCfg()
    {
        // If the asset is not found, the cast yields null and the platform layer gets no Midas
        // settings.
        TextAsset t = Resources.Load(cMidasCfgPath) as TextAsset;

        if (t)
        {
            using (MemoryStream ms = new MemoryStream(t.bytes))
            {
                MidasCfg cfg = MidasCfg.Deserialize(ms);
                // Hands the sandbox string, debug mode, zone id and the two remaining config
                // fields straight to the platform pay layer.
                CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.MidasSetting(cfg.mSandboxString, cfg.mDebugMode, cfg.mZoneID, cfg.mYueKaCode, cfg.mYuekKaName);
            }
        }
    }
    public override bool SysEnter()
    {
        // Always reports success, whether or not the config was loaded.
        LoadMidasCfg();
        return true;
    }

    public override System.Collections.IEnumerator SysEnterCo()
    {
        yield return null;

    }

    public void Show(ETokenType type)
    {
        // Diamonds are bought through the platform pay call, which gets the diamond pay scene and
        // the player's level, not through the in-game list; if PlayerSys is not found, nothing
        // happens.
        if(type == ETokenType.BuyDiamond)
        {
            PlayerSys sys = CGameRoot.GetGameSystem<PlayerSys>();
            if(sys)
            {
                int level = (int)(sys.self.level);

                CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.PayMoney((int)CPlayerEnchant.EPaySecene.PAY_SECENE_BUY_DIAMOND,level); 
            }
        }
        else
        {
            // Gold and energy open the list window in a coroutine.
            StartCoroutine(ShowCo(type));   
        }
    }

    private System.Collections.IEnumerator ShowCo(ETokenType type)
    {
        // Destroys any earlier window first, so a reopened window replaces the old one rather than
        // stacking on top of it.
        Hide();

        GameObject prefab = null;

        if (type == ETokenType.BuyDiamond)
        {
            prefab = Resources.Load(cDiamondUIPerfabPath, typeof(GameObject)) as GameObject;
        }
        else if (type == ETokenType.BuyGold)
        {
            prefab = Resources.Load(cGoldUIPerfabPath, typeof(GameObject)) as GameObject;
        }
        else if (type == ETokenType.BuyEnergy)
        {
            prefab = Resources.Load(cEnergyUIPerfabPath, typeof(GameObject)) as GameObject;
        }

        root = UnityEngine.Object.Instantiate(prefab) as GameObject;

        mUICtrl = root.GetComponentInChildren<BuyTokenController>();

        // The one-frame yield means the list is filled and the handlers are wired after Unity has
        // run Start on the new instance.
        yield return null;

        // The list is filtered by the currency that matches the window type.
        if (type == ETokenType.BuyDiamond)
        {
            InitList(EResItemType.RES_ITEM_TYPE_DIAMOND);
        }
        else if (type == ETokenType.BuyGold)
        {
            InitList(EResItemType.RES_ITEM_TYPE_GOLD);
        }
        else if (type == ETokenType.BuyEnergy)
        {
            InitList(EResItemType.RES_ITEM_TYPE_ENERGY);
        }

        // The mask and the close button both just hide the window; an item click starts the buy
        // check.
        mUICtrl.eventListener_Mask.onClick = new UIEventListener.VoidDelegate(BuyTokenCtrl_EventListener_Mask_OnClick);
        mUICtrl.eventListener_Close.onClick = new UIEventListener.VoidDelegate(BuyTokenCtrl_EventListener_Close_OnClick);
        mUICtrl.item_OnClick = new BuyTokenController.BuyTokenListItemDelegate(BuyTokenCtrl_Item_OnClick);
    }

    public void Hide()
    {
        // Removes the window created by ShowCo; when nothing is shown, both checks skip.
        if (root != null)
        {
            UnityEngine.Object.Destroy(root);
        }

        if (mUICtrl != null)
        {
            UnityEngine.Object.Destroy(mUICtrl.gameObject);
        }
    }

    void BuyTokenCtrl_EventListener_Close_OnClick(GameObject go)
    {
        Hide();
    }

    void BuyTokenCtrl_EventListener_Mask_OnClick(GameObject go)
    {
        Hide();
    }

    /// <summary>
    /// The confirm lambda reads this field only when Yes is pressed, so it sends the id of the most
    /// recently clicked item that passed the diamond check.
    /// </summary>
    BuyTokenListItemController lastSelectItemController;

    //判断是否有足够的钻石
    bool haveEnoughDiamond(BuyTokenListItemController controller)
    {
        // Rows whose icon sprite name contains "Diamond" pass at once with no balance check. Other
        // rows parse the price label as an integer and compare it with the player's diamonds; for
        // example, a label of "60" with 50 diamonds gives false. If PlayerSys is not found, the
        // check passes.
        if(controller.sprite_Icon.spriteName.Contains("Diamond"))
        {
            return true;
        }
        bool hasEnough = true;

        PlayerSys sys = CGameRoot.GetGameSystem<PlayerSys>();

        if(sys != null)
        {
            int pri = int.Parse(controller.label_Price.text);

            hasEnough = sys.self.diamond >= pri;
        }

        return hasEnough;
    }

    //钻石不足的回掉
    public void markBuyDiamondNotEnoughCallBack(EMsgBoxBtnType btnType,bool hideByCode)
    {
        // Yes on the shortfall box sends the player to the platform diamond purchase through Show;
        // any other button does nothing.
        if (btnType == EMsgBoxBtnType.Yes)
        {
            Show(ETokenType.BuyDiamond);
        }
    }

    public void markBuyGoldNotEnoughCallBack(EMsgBoxBtnType btnType, bool hideByCode)
    {
        if (btnType == EMsgBoxBtnType.Yes)
        {
            // Yes opens the gold list window directly by starting ShowCo on the registered
            // BuyTokenSys.
            StartCoroutine(CGameRoot.GetGameSystem<BuyTokenSys>().ShowCo(ETokenType.BuyGold));
        }
    }
    
    void BuyTokenCtrl_Item_OnClick(BuyTokenListItemController controller)
    {
        // When the player is short of diamonds, the diamond purchase is offered instead and the
        // click ends here.
        if (!haveEnoughDiamond(controller))
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示",
                                                                "你的钻石不足,是否购买",
                                                                "购买",
                                                                "取消",
                                                                markBuyDiamondNotEnoughCallBack);
            return;
        }
        lastSelectItemController = controller;
        // A second box asks the player to confirm the token name and the amount label; only Yes
        // sends the request.
        CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", "确认购买" + controller.GetTokenName() + " " + controller.label_Amount.text + "吗？", (EMsgBoxBtnType btnType, bool temp) =>
        {
            if (btnType == EMsgBoxBtnType.Yes)
            {
                SendRequest_MartBuyMoney(lastSelectItemController.id);
            }
        });
    }


    public void SendRequest_MartBuyMoneyIOS(string productID)
    {
    }

    public void SendRequest_MartBuyMoney(int id)
    {
        UnityEngine.Debug.Log(new StackTrace().GetFrame(0).GetMethod().Name);
        // Builds a request body for the buy-money command, sets the sale id chosen in the list and
        // sends it through CNetSys; the reply comes back to OnNetResponse_MartBuyMoney through the
        // event map.
        csproto.CSMsgReqBody body = new csproto.CSMsgReqBody();
        body.construct(csproto.csprotoMacros.CS_REQ_MART_BUY_MONEY);
        body.stMartBuyMoney.iMartSaleID = id;

        CGameRoot.GetGameSystem<CNetSys>().SendMsg(body, csproto.csprotoMacros.CS_REQ_MART_BUY_MONEY);
    }

    bool OnNetResponse_MartBuyMoney(IEvent evt)
    {
        UnityEngine.Debug.Log(new StackTrace().GetFrame(0).GetMethod().Name);
        CNetSysEvent e = evt as CNetSysEvent;

        csproto.CSResMartBuyMoney rspData = e.mMsg.stBody.stMartBuyMoney;
        // A result other than success is only logged and returns true; success returns false after
        // its message box.
        if (rspData.iResult != csproto.csprotoMacros.CS_MART_BUY_SUCCESS)
        {
            UnityEngine.Debug.LogWarning("Result error: " + rspData.iResult + " (" + new StackTrace().GetFrame(0).GetMethod().Name + ")");
            return true;
        }
        // The sale id in the response is looked up in the mart-money table to get the currency and
        // amount bought. For example, a gold row with iMoneyCount 500 shows a box reading
        // 成功购买500金币; energy rows show no box.
        ResMartMoney tempRes = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResMartMoney>(CRecordMgrSys.cIdxMartMoney, (int)rspData.iMartSaleID);
        if (tempRes.iMoneyType == (int)ResTable.EResItemType.RES_ITEM_TYPE_GOLD)
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示", "成功购买" + tempRes.iMoneyCount + "金币",null);
        }
        else if (tempRes.iMoneyType == (int)ResTable.EResItemType.RES_ITEM_TYPE_DIAMOND)
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().ShowOK("提示","成功购买" + tempRes.iMoneyCount + "钻石",null);
        }
        return false;
    }

    void InitList(EResItemType type)
    {
        // Clears the existing rows first; if CRecordMgrSys is not found, the list stays empty.
        UIAssist.ClearList(mUICtrl.scrollView, mUICtrl.table);
        CRecordMgrSys recordSys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (recordSys == null)
        {
            return;
        }
        RecordTable<ResMartMoney> martMoneyTab = recordSys.LoadTable<ResMartMoney>(CRecordMgrSys.cIdxMartMoney);

        // Walks every table row and keeps those whose money type equals the requested currency.
        for (int i = 0; i < martMoneyTab.Count; i++)
        {
            ResMartMoney resMartMoney = martMoneyTab.GetRecord(i);
            if (resMartMoney.iMoneyType != (int)type) continue;

            // Diamond rows also carry a product id string, converted from the row's TDR byte field
            // and passed to AddItemDiamod.
            if (type == EResItemType.RES_ITEM_TYPE_DIAMOND)
            {
                System.String productID = CUtility.TdrBytesToString(resMartMoney.szProductIDString);
                UnityEngine.Debug.LogError(productID);
                mUICtrl.AddItemDiamod(resMartMoney.iSaleID, resMartMoney.iMoneyCount, resMartMoney.iPrice, resMartMoney.iDiscount, (EResItemType)resMartMoney.iMoneyType, productID);
            }
            else
            {
                mUICtrl.AddItem(resMartMoney.iSaleID, resMartMoney.iMoneyCount,resMartMoney.iPrice,resMartMoney.iDiscount,(EResItemType) resMartMoney.iMoneyType);
            }
        }
        // After the rows are added, the table is laid out again and the scroll view is reset to
        // its start.
        mUICtrl.table.Reposition();
        mUICtrl.scrollView.ResetPosition();
    }

    public static bool CheckEnoughDiamondGold(int diamond,int gold)
    {
        // The && short-circuits: if diamonds fall short, only the diamond prompt appears and gold
        // is not checked. For example, needing 10 diamonds while holding 5 shows the diamond box
        // and returns false.
        if (CheckEnoughDiamond(diamond) && CheckEnoughGold(gold)){
            return true;
        }
        else{
            return false;
        }
    }

    public static bool CheckEnoughGold(int gold)
    {
        bool hasEnough = true;

        int differValue = 0;
        PlayerSys sys = CGameRoot.GetGameSystem<PlayerSys>();
        if(sys != null)
        {
            hasEnough = sys.self.gold >= gold;
         }
        // differValue is the shortfall shown to the player: needing 300 gold while holding 120
        // gives 180.
        differValue = gold - sys.self.gold;

        if (!hasEnough)
        {
            // Yes on this box opens the gold buy window through markBuyGoldNotEnoughCallBack.
            CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示",
                string.Format("你的金币不足，还差{0}个金币，是否购买",differValue),
                "购买",
                "取消",
                CGameRoot.GetGameSystem<BuyTokenSys>().markBuyGoldNotEnoughCallBack);
            return false;
        }
        return true;
    }

    public static bool CheckEnoughDiamond(int diamond)
    {
        bool hasEnough = true;

        int differValue = 0;

        PlayerSys sys = CGameRoot.GetGameSystem<PlayerSys>();

        if(sys != null)
        {
            hasEnough = sys.self.diamond >= diamond;
        }

        // Uses the same shortfall arithmetic as the gold check; Yes leads to the platform diamond
        // purchase through markBuyDiamondNotEnoughCallBack.
        differValue = diamond - sys.self.diamond;

        if(!hasEnough)
        {
            CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示",
                string.Format("你的钻石不足，还差{0}个钻石，是否购买",differValue),
                "购买",
                "取消",
                CGameRoot.GetGameSystem<BuyTokenSys>().markBuyDiamondNotEnoughCallBack);
            return false;
        }
        return true;
    }

    public void BuyAMonth()
    {
        // Buys the monthly VIP through the platform pay call with its own pay scene and the
        // player's level; nothing happens without PlayerSys.
        PlayerSys sys = CGameRoot.GetGameSystem<PlayerSys>();
        if (sys)
        {
            int level = (int)(sys.self.level);

            CGameRoot.GetGameSystem<CPlatformSys>().CallPlatform.PayMoney((int)CPlayerEnchant.EPaySecene.PAY_SECENE_MONTH_VIP, level);
        }
    }
}

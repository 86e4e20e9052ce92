/*
 * Gender selection screen. The male and female buttons ask CRoleSelectSys to select a gender, then
 * read the selection back and dim the unselected portrait. Enter Game opens a confirmation message
 * box, and only a Yes answer sends the account registration request.
 */
using UnityEngine;


public class RoleSelectUICtrl : CBaseUICtrl
{
    public UIEventListener m_MaleSelectEvtListener;
    public UIEventListener m_FemaleSelectEvtListener;
    public UIEventListener m_EnterGameEvtListener;
    public UIWidget m_MaleWidget;
    public UIWidget m_FemaleWidget;

    void Start()
    {
        m_MaleSelectEvtListener.onClick = OnSelectMale;
        m_FemaleSelectEvtListener.onClick = OnSelectFemale;
        m_EnterGameEvtListener.onClick = OnEnterGame;

        UpdateGenderSelect();
    }

    void UpdateGenderSelect()
    {
        //男为1，女为2
        CRoleSelectSys roleSelSys = CGameRoot.GetGameSystem<CRoleSelectSys>();
        sbyte gender = roleSelSys.SelGender;

        // Any value other than 1 or 2 leaves both alphas unchanged.
        if (gender == 1)
        {
            m_MaleWidget.alpha = 1;
            m_FemaleWidget.alpha = 0.4f;
        }
        else if (gender == 2)
        {
            m_MaleWidget.alpha = 0.4f;
            m_FemaleWidget.alpha = 1;
        }
    }

    void OnSelectFemale(GameObject go)
    {
        CRoleSelectSys roleSelSys = CGameRoot.GetGameSystem<CRoleSelectSys>();
        roleSelSys.SelectGender(ResTable.EResGender.RES_GENDER_FEMALE);

        UpdateGenderSelect();
    }

    void OnSelectMale(GameObject go)
    {
        CRoleSelectSys roleSelSys = CGameRoot.GetGameSystem<CRoleSelectSys>();
        roleSelSys.SelectGender(ResTable.EResGender.RES_GENDER_MALE);

        UpdateGenderSelect();
    }

    /// <summary>
    /// Message box callback: any button other than Yes does nothing, and hideByCode is not used.
    /// </summary>
    void DoRoleSelect(EMsgBoxBtnType eType, bool hideByCode)
    {
        if (eType == EMsgBoxBtnType.Yes)
        {
            CRoleSelectSys roleSelSys = CGameRoot.GetGameSystem<CRoleSelectSys>();

            roleSelSys.ReqAccountRegister();
        }
    }

    void OnEnterGame(GameObject go)
    {
        CRoleSelectSys roleSelSys = CGameRoot.GetGameSystem<CRoleSelectSys>();
        sbyte gender = roleSelSys.SelGender;

        // Any gender other than 1, including none, is worded as female in the prompt.
        string sexStr = (gender == 1) ? "男性" : "女性";


        CGameRoot.GetGameSystem<MessageBoxSys>().Show("提示", string.Format("您确定选择{0}角色进入游戏？", sexStr), DoRoleSelect);
    }
}

/*
 * Shows a detail frame with an item's name, grade sprite, description and icon, and hides it on
 * confirm or on a click on the mask. Start binds both buttons to the same close handler and hides
 * the frame at once.
 */
using UnityEngine;
using ResData = ResTable;

public class DetailUICtrl : MonoBehaviour
{
    public UISprite     m_Spt_Frame;
    public UISprite     m_Spt_Level;
    public UILabel      m_Lab_Name;
    public UITexture    m_Txt_Icon;
    public UILabel      m_Lab_Description;
    public UIEventListener  m_EL_Confirm;
    public UIEventListener  m_EL_Mask;

    void Start()
    {
        m_EL_Confirm.onClick = OnBtnClick_Close;
        m_EL_Mask.onClick = OnBtnClick_Close; 
        OnBtnClick_Close(null);     // close first
    }

    /// <summary>
    /// 显示
    /// </summary>
    /// <param name="strName">标题</param>
    /// <param name="eLevel">等级</param>
    /// <param name="strDescription">正文</param>
    public void Show(string strName, ResData.EResEquipLevel eLevel, string strDescription, Texture icon)
    {
        m_Lab_Name.text = strName;
        // The grade sprite is re-enabled first because the default case below may have hidden it
        // on an earlier call.
        m_Spt_Level.gameObject.SetActive(true);
        // S, A, B and C map to the sprite names s, a, b and c; any other value hides the grade
        // sprite.
        switch (eLevel)
        {
            case ResData.EResEquipLevel.RES_EQUIP_LEVEL_S:
                m_Spt_Level.spriteName = "s";
                break;
            case ResData.EResEquipLevel.RES_EQUIP_LEVEL_A:
                m_Spt_Level.spriteName = "a";
                break;
            case ResData.EResEquipLevel.RES_EQUIP_LEVEL_B:
                m_Spt_Level.spriteName = "b";
                break;
            case ResData.EResEquipLevel.RES_EQUIP_LEVEL_C:
                m_Spt_Level.spriteName = "c";
                break;
            default:
                m_Spt_Level.gameObject.SetActive(false);
                break;
        }
        m_Lab_Description.text = strDescription;
        m_Spt_Frame.gameObject.SetActive(true);
        m_Txt_Icon.mainTexture = icon;
    }

    /// <summary>
    /// The clicked object is ignored, which lets Start call this with null.
    /// </summary>
    private void OnBtnClick_Close(GameObject click)
    {
       m_Spt_Frame.gameObject.SetActive(false); 
    }
}

/*
 * Binds one currency label and its add button, chosen by the inspector-set type, to the matching
 * data feed and purchase window. Start attaches the label to LabelDataBinding and registers a
 * click handler that opens BuyTokenSys for that currency. For Unknown, nothing is wired.
 */
using UnityEngine;

public class TokenController : MonoBehaviour
{
    public enum TokenType
    {
        Unknown,
        Gold,
        Diamond,
        LovePoint
    }
    /// <summary>
    /// Read only in Start, so changing it afterwards does not rebind the label or the button.
    /// </summary>
    public TokenType type;

    public UILabel label_Token;
    public UIButton button_AddToken;

    void Start()
    {
        switch (type)
        {
            case TokenType.Gold:
                LabelDataBinding.Instance.Attach(LabelDataBinding.DataType.Gold, label_Token);
                EventDelegate.Add(button_AddToken.onClick, TokenController_Button_AddGold_OnClick);
                break;
            case TokenType.Diamond:
                LabelDataBinding.Instance.Attach(LabelDataBinding.DataType.Diamond, label_Token);
                EventDelegate.Add(button_AddToken.onClick, TokenController_Button_AddDiamond_OnClick);
                break;
            // A LovePoint label is bound to LovePoint data, but its button opens the energy
            // purchase window.
            case TokenType.LovePoint:
                LabelDataBinding.Instance.Attach(LabelDataBinding.DataType.LovePoint, label_Token);
                EventDelegate.Add(button_AddToken.onClick, TokenController_Button_AddEnergy_OnClick);
                break;
            default:
                break;
        }
    }

    void TokenController_Button_AddDiamond_OnClick()
    {
        CGameRoot.GetGameSystem<BuyTokenSys>().Show(ETokenType.BuyDiamond);
    }

    void TokenController_Button_AddGold_OnClick()
    {
        CGameRoot.GetGameSystem<BuyTokenSys>().Show(ETokenType.BuyGold);
    }

    void TokenController_Button_AddEnergy_OnClick()
    {
        CGameRoot.GetGameSystem<BuyTokenSys>().Show(ETokenType.BuyEnergy);
    }
}

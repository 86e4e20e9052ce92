/*
 * One row of a social list, keeping the player id that SocialListController sets. Awake finds the
 * HeadCtrl under profile and uses its icon texture as texture_Profile, replacing any inspector
 * value. Start disables the love-point button and swaps its icon when it is clicked.
 */
using UnityEngine;

public class SocialItemController : MonoBehaviour
{
    //数据
    [System.NonSerialized]
    public ulong id;

    //Prefab  SocialListItem

    public UILabel label_Name;

    public UILabel label_Level;

    public UITexture texture_Profile;

    public HeadCtrl headCtrl;

    public GameObject profile;

    // Button  

    public UIButton button_LovePoint;//赠花按钮

    public UISprite sprite_LovePoint;//赠花按钮图片

    // Use this for initialization
    void Start()
    {
        //点击后将赠花按钮设为不可用状态
        EventDelegate.Add(button_LovePoint.onClick, delegate()
        {
            button_LovePoint.isEnabled = false;
            sprite_LovePoint.spriteName = "Icon_LovePoint_Disabled";
        });
    }
    private void Awake()
    {
        headCtrl = PrefabHelper.Find<HeadCtrl>(profile);
        texture_Profile = headCtrl.m_Txt_Icon;
    }
}

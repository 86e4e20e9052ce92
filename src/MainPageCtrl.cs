/*
 * Holds the main page widgets. Awake finds the profile head and attaches hidden badges to the
 * mail, news, notice and folder buttons. Start wires the folder click, binds the level label,
 * disables the magic house, idol and gacha buttons, and hides the super award button. The folder
 * badge summarises the other three badges: it lights when any of them is visible, unless the
 * folder icon currently shows "Icon_Fold".
 */
using UnityEngine;

public class MainPageCtrl : CBaseUICtrl
{
	public GameObject profile;
	public UILabel label_Nickname;
	public UILabel label_Level;
	public UITexture texture_Profile;
	
	public HeadCtrl headCtrl;
	
	public UIButton button_SingMode;
	public UIButton button_KeyMode;
	public UIButton button_DanceHall;
	public UIButton button_Idol;
	public UIButton button_Idol_Disable;

	public UICenterOnChild centerOnChild;
	public MainPageTaskListController taskListController;
	
	public UIButton button_Shop;
	public UIButton button_TopUp;
	public UIButton button_Gacha;
	public UIButton button_Gacha_Disable;
	public UIButton button_Event;
	public UIButton button_FirstCharge;
	public UIButton button_SuperAward;
	
	public UIButton button_Folder;
	public UIButton button_Bag;
	public UIButton button_Notice;
	public UIButton button_Mail;
	public UIButton button_News;
	public UIButton button_Level;
	public UIButton button_MagicHouse;
	public UISprite sprite_MagicHouse;
	public UIButton button_MagicHouse_Disable;
	public UIButton button_Rank;
	public UIButton button_Social;
	public UIButton button_Setting;
	
	
	void Start ()
	{
		EventDelegate.Add(button_Folder.onClick, MainPageCtrl_Button_Folder_OnClick);
		
		LabelDataBinding.Instance.Attach(LabelDataBinding.DataType.Level, label_Level);
		
		button_MagicHouse.isEnabled = false;
		button_Idol.isEnabled = false;
		button_Gacha.isEnabled = false;
		
		button_SuperAward.gameObject.SetActive(false);
	}
	
	void Awake()
	{
		// Awake runs before Start, so the head reference and all four badges exist before the
		// folder click handler calls Badge.Get.
		headCtrl = PrefabHelper.Find<HeadCtrl>(profile);
		texture_Profile = headCtrl.m_Txt_Icon;
		
		Badge.Attach(button_Mail.GetComponent<UIWidget>(),		-20, -12).SetActive(false);
		Badge.Attach(button_News.GetComponent<UIWidget>(), 	-20, -12).SetActive(false);
		Badge.Attach(button_Notice.GetComponent<UIWidget>(),	-20, -12).SetActive(false);
		
		Badge.Attach(button_Folder.GetComponent<UIWidget>(),	-20, -18).SetActive(false);
	}
	
	void MainPageCtrl_Button_Folder_OnClick()
	{
		var badge = Badge.Get(button_Folder.gameObject);
		var sprite = PrefabHelper.Find<UISprite>(button_Folder.gameObject, "Sprite - Icon");
		// While the icon shows "Icon_Fold" the folder badge is always hidden. Otherwise it mirrors
		// whether any of the three button badges is active in the hierarchy.
		if(sprite.spriteName == "Icon_Fold")
		{
			badge.SetActive(false);
			return;
		}
		
		badge.SetActive(
			Badge.Get(button_Mail.gameObject).activeInHierarchy
			|| Badge.Get(button_Notice.gameObject).activeInHierarchy
			|| Badge.Get(button_News.gameObject).activeInHierarchy
		);
	}
	
}

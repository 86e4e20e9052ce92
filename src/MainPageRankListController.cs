/*
 * Builds a ranked player list. AddItem instantiates the item prefab under the table and stretches
 * it to the scroll view's width. SetItem then fills the item's MainPageRankListItemCtrl with the
 * level, a self-highlight background, sex, score, energy state and a rank taken from ItemCount.
 * Energy button clicks go to item_Button_Energy_OnClick together with that row's controller.
 * MainPageRankListItemCtrl stores the energy state in the mark sprite's name, and its properties
 * read that state back from it.
 */
using UnityEngine;

public class MainPageRankListController : ListController
{
	public GameObject prefab_InviteItem;
	
	protected override void Start ()
	{
		base.Start();
	}
	
	void Test()
	{
		// Builds sample content: it clears the list, adds ten random simulated players with the
		// seventh marked as self, and appends the invite row. It then repositions the table and
		// resets the scroll position.
		UIAssist.ClearList(this.scrollView, table);
		
		for(int i=0; i<10; i++)
		{
			var p = SimulatePlayerDB.GetRandomPlayer();
			var player = new Player();
			player.name = p.Name;
			player.level = p.Level;
			
			AddItem(player, CommonEnum.GameMode.Sing, i==6, new GiveEnergy());
		}
		
		AddInviteItem();
		
		table.Reposition();
		ResetPosition();
	}
	
	public void AddItem(Player player, CommonEnum.GameMode mode, bool isSelf, GiveEnergy giveEnergy)
	{
		var item = NGUITools.AddChild(table.gameObject, prefab_Item);
		var widget = item.GetComponent<UIWidget>();
		// With absolute offsets of +2 on the left and -2 on the right, the item spans the scroll
		// view's width minus 2 units on each side. ResetAnchors applies this immediately, and
		// OnEnable re-applies it whenever the item is enabled.
		widget.updateAnchors = UIRect.AnchorUpdate.OnEnable;
		widget.leftAnchor.target = this.scrollView.transform;
		widget.leftAnchor.absolute = 2;
		widget.rightAnchor.target = this.scrollView.transform;
		widget.rightAnchor.absolute = -2;
		widget.ResetAnchors();
		
		SetItem(item, player, mode, isSelf, giveEnergy);
	}
	
	private void SetItem(GameObject item, Player player, CommonEnum.GameMode mode, bool isSelf, GiveEnergy giveEnergy)
	{
		var controller = PrefabHelper.Find<MainPageRankListItemCtrl>(item);
		controller.id = player.id;
		controller.label_Level.text = "Lv " + player.level;
		controller.button_Background.normalSprite = controller.button_Background.hoverSprite = isSelf ? "listBG_self" : "listBG_normal";
		
		controller.SetSex(player);
		controller.SetScore(player, mode);
		controller.SetEnergy(isSelf, giveEnergy);
		// The rank comes from ItemCount as it stands when this item is filled in.
		UIListAssist.SetRank(controller.sprite_Rank, controller.label_Rank, ItemCount);
		
		
		var pi = PlayerPlatformInfo.Instance;
		pi.Set(EIconPoolType.MainPage, player, controller.label_Name, controller.texture_Profile);
		
		// The handler reads item_Button_Energy_OnClick at click time, so it can be assigned after
		// the items are built. It finds the controller from the clicked object's parent instead of
		// capturing it.
		controller.eventListener_Button_Energy.onClick = (GameObject go) => {
			if(item_Button_Energy_OnClick != null)
			{
				item_Button_Energy_OnClick(PrefabHelper.Find<MainPageRankListItemCtrl>(go.transform.parent.gameObject));
			}
		};
	}
	
	public void AddInviteItem()
	{
		var item = NGUITools.AddChild(table.gameObject, prefab_InviteItem);
		var widget = item.GetComponent<UIWidget>();
		widget.updateAnchors = UIRect.AnchorUpdate.OnEnable;
		widget.leftAnchor.target = this.scrollView.transform;
		widget.leftAnchor.absolute = 2;
		widget.rightAnchor.target = this.scrollView.transform;
		widget.rightAnchor.absolute = -2;
		widget.ResetAnchors();
	}
	
	public delegate void ItemDelegate(MainPageRankListItemCtrl controller);
	public ItemDelegate item_Button_Energy_OnClick;
}


public class MainPageRankListItemCtrl : MonoBehaviour
{
	public ulong id;
	
	public UILabel label_Name;
	public UILabel label_Score;
	public UILabel label_ScoreText;
	public UILabel label_LastWeek;
	public UILabel label_Level;
	
	public UILabel label_Rank;
	public UISprite sprite_Rank;
	public UISprite sprite_Sex;
	public UIButton button_Background;
	public UITexture texture_Profile;
	
	public UISprite sprite_Energy;
	public UISprite sprite_EnergyMark;
	public UIImageButton imageButton_Energy;
	
	/// <summary>
	/// This is true only while the mark shows "Message_On", which SetEnergy sets for the self row
	/// when giving is accepted.
	/// </summary>
	public bool AcceptGiveEnergy
	{
		get
		{
			return sprite_EnergyMark.spriteName == "Message_On";
		}
	}
	
	public bool CanGiveEnergy
	{
		get
		{
			return imageButton_Energy.isEnabled;
		}
		
		// The setter keeps the button state and the mark together: "Message_Send" when giving is
		// possible, "Message_Sended" when it is not.
		set
		{
			imageButton_Energy.isEnabled = value;
			sprite_EnergyMark.spriteName = value ? "Message_Send" : "Message_Sended";
		}
	}
	
	public UIEventListener eventListener_Button_Energy;
	
	public void SetScore(Player player, CommonEnum.GameMode mode)
	{
		SongScore score = null;
		if(mode == CommonEnum.GameMode.Sing)
		{
			score = player.singScore;
		}
		else if(mode == CommonEnum.GameMode.Note)
		{
			score = player.noteScore;
		}
		
		label_Score.text = score.score.ToString();
		// Last-week scores are drawn grey and smaller (24 instead of 36, caption 16 instead of
		// 24). They are anchored at 246 instead of 179, and the "last week" label is shown with
		// them.
		label_Score.fontSize = score.isLastWeek ? 24 : 36;
		label_Score.color = score.isLastWeek ? new Color(0.6117647f, 0.6117647f, 0.6117647f) : Color.white;
		label_Score.leftAnchor.absolute = score.isLastWeek ? 246 : 179;
		label_ScoreText.fontSize = score.isLastWeek ? 16 : 24;
		label_ScoreText.color = score.isLastWeek ? new Color(0.6117647f, 0.6117647f, 0.6117647f) : new Color(0.9647059f, 0.7686275f, 0.3058824f);
		NGUITools.SetActive(label_LastWeek.gameObject, score.isLastWeek);
	}
	
	public void SetSex(Player player)
	{
		switch(player.sex)
		{
		case CommonEnum.Sex.Male:
			sprite_Sex.spriteName = "male";
			break;
			
		case CommonEnum.Sex.Female:
			sprite_Sex.spriteName = "female";
			break;
			
		case CommonEnum.Sex.Unknown:
			sprite_Sex.spriteName = string.Empty;
			break;
			
		default:
			sprite_Sex.spriteName = string.Empty;
			break;
		}
	}
	
	/// <summary>
	/// On the self row the button is left untouched and only the mark shows whether receiving is
	/// on. On other rows, acceptGive enables the send or sent state through CanGiveEnergy; without
	/// it the button is disabled and marked "Message_Off".
	/// </summary>
	public void SetEnergy(bool isSelf, GiveEnergy giveEnergy)
	{
		if(isSelf)
		{
			sprite_EnergyMark.spriteName = giveEnergy.acceptGive
				? "Message_On"
				: "Message_Off";
		}
		else
		{
			if(giveEnergy.acceptGive)
			{
				CanGiveEnergy = giveEnergy.CanGive;
			}
			else
			{
				imageButton_Energy.isEnabled = false;
				sprite_EnergyMark.spriteName = "Message_Off";
			}
		}
	}
	
	/// <summary>
	/// Flips between "Message_On" and "Message_Off"; any other current name, such as
	/// "Message_Send", becomes "Message_On".
	/// </summary>
	public void SwitchAcceptEnergy()
	{
		sprite_EnergyMark.spriteName = AcceptGiveEnergy
			? "Message_Off" : "Message_On";
	}
	
}

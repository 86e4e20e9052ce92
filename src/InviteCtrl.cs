using UnityEngine;

/// <summary>
/// Its prefab path constant has the same value as the one in InviteItemCtrl.
/// </summary>
public class InviteCtrl : CBaseUICtrl {
   //UI预设信息
   public const string cUIPerfabInvteItemPath = "UI/WaitingRoom/InviteItem";
   

   public UIPanel mPanelUI;
   public UIGrid mGrid;

   public UISprite mSpriteInvite;
   public UIEventListener mSpriteEventListener;
   public UISprite mSpriteClose;
   public UIEventListener mSpriteCloseEventListener;

   

	// Use this for initialization
	void Start () {
    }
	
	// Update is called once per frame
	void Update () {
	}
}

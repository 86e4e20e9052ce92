/*
 * Base for song list items. It holds the shared labels, the cover texture and the ItemIndex that
 * subclasses use to read their song. It also offers empty edit hooks for subclasses to override
 * and a cover loader.
 */
using UnityEngine;
using System.Collections;

public class SongItemBaseUICtrl : CBaseUICtrl
{
    public UILabel lblSongName;
	public UILabel lblSinger;
    public UITexture HeadTexture;
    public UILabel lblDateTime;

    public int ItemIndex ;
	
	void Start()
    {
		
    }
    void Update()
    {
       
    }
    public virtual void BeginEdit()
    {
       
    }
    public virtual void EndEdit()
    {

    }
    IEnumerator LoadTextureCo(string IconPath)
    {
        CResourceSys resourceSys = CGameRoot.GetGameSystem<CResourceSys>();
        CLoadReqList LoadReqList = new CLoadReqList("SongIcon");
        LoadReqList.AddLoadRequest(CLoadReq.ForInternal(ELoadType.Icon, IconPath));
        resourceSys.AddLoadRequestList(LoadReqList);
        while (!LoadReqList.AllDone)
        {
            yield return null;
        }
        if (LoadReqList.mHaveError == false)
        {
            this.HeadTexture.mainTexture = (Texture)(LoadReqList.mList[0].mObject);
			this.HeadTexture.enabled = false;
			this.HeadTexture.enabled = true;
        }

    }

	/// <summary>
	/// Loads through the pooled icon system. The callback checks Destroyed and the widget because
	/// it may run after the item is gone.
	/// </summary>
	public void LoadTexture(string IconPath)
    {
		CGameRoot.GetGameSystem<CResourceSys>().LoadIcon(EIconPoolType.PlayerInfo,IconPath,(Texture2D icon)=>{
			if(!Destroyed &&  HeadTexture !=null )
			{
				HeadTexture.mainTexture = icon;
				HeadTexture.SetDirty();
			}
		});
    }
}

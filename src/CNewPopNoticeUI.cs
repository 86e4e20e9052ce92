/*
 * Shows one pop-up notice, either as lines of scrolling text or as a picture downloaded from an
 * external path. Every close click goes to CPopNoticeSys.ShowNextNotice, so that system decides
 * what appears next. Show picks which container is visible, and AddItem and LoadTexture fill it.
 */
using UnityEngine;

public class CNewPopNoticeUI : CBaseUICtrl 
{
    public UIScrollBar noticeScrollBar;
    public UIEventListener noticeCloseListener;
    public UIEventListener noticeCloseWndListener;
    public UIEventListener noticeCloseTextureListener;
    public GameObject goTextContainer;
    public GameObject goTextureContainer;
    public UITexture textureNotice;
    public UITextList textList;

    CLoadReq mLoadReq;

    void Awake()
    {
        
    }

    // Use this for initialization
    void Start () 
    {
        // All three close targets advance to the next notice instead of only hiding this window.
        noticeCloseListener.onClick      = (GameObject go) => { CGameRoot.GetGameSystem<CPopNoticeSys>().ShowNextNotice(); };
        noticeCloseWndListener.onClick   = (GameObject go) => { CGameRoot.GetGameSystem<CPopNoticeSys>().ShowNextNotice(); };
        noticeCloseTextureListener.onClick = (GameObject go) => { CGameRoot.GetGameSystem<CPopNoticeSys>().ShowNextNotice(); };
    }

    public void UpdateScrollBar()
    {
        // NGUI sets barSize to 1 when the whole list fits in view, so the bar is hidden only in
        // that case.
        if(noticeScrollBar.barSize == 1)
            noticeScrollBar.gameObject.SetActive(false);
        else
            noticeScrollBar.gameObject.SetActive(true);
    }

    public void Show(bool bText)
    {
        // The two containers are always toggled opposite to each other, so exactly one of them is
        // visible.
        this.goTextContainer.SetActive(bText);
        this.goTextureContainer.SetActive(!bText);
    }

    public void AddItem(string str)
    {
        textList.Add(str);
    }

    public void LoadTexture(string strPath)
    {
        // The MD5 of the path plus ".jpg" gives one fixed name per source path, so the same image
        // path always maps to the same load name.
        string uid = CUtility.MD5HashString(strPath);
        // The callback checks Destroyed because the download can finish after this window is gone,
        // and the texture is only assigned while the window still exists.
        mLoadReq = CLoadReq.ForExternal(ELoadType.ExternalImage, uid + ".jpg", strPath, 
                (CLoadReq loadReq) => { if(!Destroyed) textureNotice.mainTexture = loadReq.mWWW.texture; });
        CGameRoot.GetGameSystem<CResourceSys>().AddLoadRequest(mLoadReq);
    }

    // Update is called once per frame
    void Update () 
    {
	
	}
}

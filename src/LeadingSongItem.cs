/*
 * Shows a song's cover on one carousel CD. RefreshLeadingItem resolves the song record and, only
 * when the song differs from the cached mSong, starts an asynchronous cover load through
 * LoadTexture.
 */
using UnityEngine;

public class LeadingSongItem : MonoBehaviour
{
    public UITexture HeadTexture; 
    private Song mSong;

    #region 逻辑函数
    public void LoadTexture(UITexture HeadTexture, string IconPath)
    {
        CGameRoot.GetGameSystem<CResourceSys>().LoadIcon(EIconPoolType.PlayerInfo, IconPath, delegate(Texture2D tex)
        {
            if (gameObject != null && HeadTexture != null && HeadTexture.gameObject != null)
            {
                //去掉assetbundle后因为texture icon需要加载的原因，需要判空
                HeadTexture.mainTexture = tex;
            }
        });
    }

    public void RefreshLeadingItem(csproto.CSSongInfo songInfo)
    {
        ResTable.Song_Client data = CGameRoot.GetGameSystem<CRecordMgrSys>().GetRecord<ResTable.Song_Client>(CRecordMgrSys.cIdxSong, (int)songInfo.iSongResID);
        if (data != null)
        {
            // A repeat of the same song id skips reloading the cover. An unknown song record
            // leaves the cover untouched.
            if (mSong != null && mSong.id == data.dwID)
            { 
                return;  
            }  

            mSong = new Song(data);
            LoadTexture(HeadTexture, mSong.CoverPath);
        }
    }
    #endregion
}

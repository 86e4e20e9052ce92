/*
 * Game system that fills a list of Album objects from the album resource table when the system
 * runs its enter coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AlbumSys : CGameSystem
{
    public List<Album> listAlbum = new List<Album>();

    public AlbumSys()
    {
    }
    public override void SysInitial()
    {
        base.SysInitial();
    }
    public override bool SysEnter()
    {
        return true;
    }
    public override IEnumerator SysEnterCo()
    {
        InitList();
        yield return null;
    }
    public override void SysLeave()
    {
    }
    void InitList()
    {
        // Clearing first makes a repeated enter rebuild the list instead of appending duplicates;
        // if the record manager is missing, the list stays empty.
        listAlbum.Clear();

        CRecordMgrSys sys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (sys == null)
            return;
        RecordTable<ResTable.ResAlbum> table = sys.LoadTable<ResTable.ResAlbum>(CRecordMgrSys.cIdxAlbum);

        // Every record is kept in table order, with no shelf filter.
        for (int i = 0; i < table.Count; i++)
        {
            ResTable.ResAlbum item = table.GetRecord(i);

            listAlbum.Add(new Album(item));
        }
    }
}

/*
 * Fills a table with song rows and album groups built from prefabs. AddItem writes a Song's id,
 * name and artist into a SongItemController and passes clicks on through
 * item_Button_Select_OnClick. AddAlbem picks one of three group prefabs by Album.Type and wires
 * each slot to item_Button_Album_OnClick. GetSongItem searches the table for a song id, including
 * inactive rows.
 */
using UnityEngine;
using System.Collections;
using System.Diagnostics;
using System.Collections.Generic;

public class SongListController : ListController
{
    public GameObject prefab_Albem1;
    public GameObject prefab_Albem2;
    public GameObject prefab_Albem3;

    protected override void Start()
    {
        base.Start();
    }

    IEnumerator Test()
    {
        yield return new WaitForSeconds(1);

        for (int i = 0; i < 300; i++)
        {
            Song song = new Song();
            song.songNamePinyin = "AINOKOTOBA";
            song.songName = "愛の言葉";
            song.artist = "初音未来";
            AddItem(song);
        }

        table.Reposition();

        scrollView.ResetPosition();
    }

    public delegate void SongItemDelegate(SongItemController controller);
    public SongItemDelegate item_Button_Select_OnClick;

    public delegate void AlbumItemDelegate(AlbumItemController controller);
    public AlbumItemDelegate item_Button_Album_OnClick;

    public GameObject AddAlbem(Album.Type type, params Album[] albums)
    {
        GameObject obj = NGUITools.AddChild(table.gameObject, GetAlbemPrefab(type));
        AlbumItemController[] controllers = PrefabHelper.Find<AlbumItemGroupController>(obj).controllers;

        // The album count must equal the prefab's slot count, so a three-slot prefab needs three
        // albums. If they differ, a warning naming this method is logged and null is returned,
        // while the instantiated group stays in the table.
        if (controllers.Length != albums.Length)
        {
            UnityEngine.Debug.LogWarning("Param length error.  (" + new StackTrace().GetFrame(0).GetMethod().Name + ")");
            return null;
        }

        for (int i = 0; i < albums.Length; i++)
        {
            controllers[i].id = albums[i].id;
            // Each click looks up the AlbumItemController under the clicked object instead of
            // capturing controllers[i].
            controllers[i].eventListener_Button_Item.onClick = (go) => { if (item_Button_Album_OnClick != null) item_Button_Album_OnClick(go.GetComponentInChildren<AlbumItemController>()); };
        }

        return obj;
    }

    public GameObject AddItem(Song song)
    {
        GameObject obj = NGUITools.AddChild(table.gameObject, prefab_Item);
        obj.name = "Song Item - " + song.songNamePinyin;

        SongItemController itemController = PrefabHelper.Find<SongItemController>(obj);
        itemController.id = song.id;
        itemController.label_SongName.text = song.songName;
        itemController.label_Artist.text = song.artist;

        // The delegate is read at click time, so a handler set after AddItem still receives
        // clicks.
        EventDelegate.Add(itemController.button_Item.onClick, () =>
        {
            if (item_Button_Select_OnClick != null)
                item_Button_Select_OnClick(itemController);
        });

        return obj;
    }

    public GameObject GetSongItem(uint id)
    {
        // Passing true includes inactive rows. The first controller in hierarchy order whose id
        // matches wins, and its parent row object is returned; if none matches, null is returned.
        foreach (SongItemController song in table.GetComponentsInChildren<SongItemController>(true))
        {
            if (song.id == id)
                return song.transform.parent.gameObject;
        }

        return null;
    }

    private GameObject GetAlbemPrefab(Album.Type type)
    {
        // Fill, Top1Bottom2 and Top1Bottom1 map to prefabs 1, 2 and 3; any other type gives null.
        if (type == Album.Type.Fill)
            return prefab_Albem1;
        else if (type == Album.Type.Top1Bottom2)
            return prefab_Albem2;
        else if (type == Album.Type.Top1Bottom1)
            return prefab_Albem3;
        return null;
    }
}

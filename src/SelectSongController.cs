/*
 * Holds the inspector references for the song selection screen: search controls, song, artist and
 * history toggles, scroll views, and the song, search, history and artist list controllers. It has
 * no behaviour of its own.
 */
using UnityEngine;

public class SelectSongController : CBaseUICtrl
{
    public UIButton     button_Back;
    public UILabel      label_Title;

    public UIWidget     container_Search;
    public UIInput      input_Keyword;
    public UIButton     button_Search;

    //songs and artists switcher
    public UIWidget     container_Switcher;

    public UIWidget     container_Alaphbet;       //the letter list control of the artist list

    public UIToggle     toggle_Song;
    public UIToggle     toggle_Artist;
    public UIToggle     toggle_History;

    public UIScrollView scrollView_Song;
    public UIScrollView scrollView_Artist;

    public UIScrollView scrollView_Search;

    public UIWidget     container_AlbumTips;

    /// <summary>
    /// The three SongListController fields share one class but fill separate lists.
    /// </summary>
    public SongListController   songListController;
    public SongListController   searchSongListController;
    public SongListController   historySongListController;

    //controllers
    public ArtistListController artistListController;
}

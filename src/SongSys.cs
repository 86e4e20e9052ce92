/*
 * Game system that loads the song table on enter, keeping only shelved songs and one Artist per
 * distinct artist pinyin, with artists sorted by pinyin. Its queries filter that in-memory list by
 * id, pinyin, name or artist keyword, hotness, artist or album, returning either the first match
 * or a new list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SongSys : CGameSystem
{
    public List<Song> listSong = new List<Song>();
    public List<Artist> listArtist = new List<Artist>();

    public SongSys()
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
        // Both lists are cleared so that re-entering rebuilds them; without the record manager
        // they stay empty.
        listSong.Clear();
        listArtist.Clear();

        CRecordMgrSys sys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        if (sys == null)
            return;
        
        RecordTable<ResTable.Song_Client> table = sys.LoadTable<ResTable.Song_Client>(CRecordMgrSys.cIdxSong);
        
        for (int i = 0; i < table.Count; i++)
        {
            ResTable.Song_Client item = table.GetRecord(i);

            // Unshelved songs are dropped here, so neither the song list nor the artist list ever
            // sees them.
            if (item.bShelf == 0)
                continue;

            listSong.Add(new Song(item));
            AddArtist(item);
        }

        listArtist.Sort(AlphaBeticalCompare);
    }

    void AddArtist(ResTable.Song_Client record)
    {
        string pinyin = CUtility.TdrBytesToString(record.szArtistPinyin);
        // Linear scan by pinyin; the first shelved song for an artist supplies that artist's name
        // and category.
        foreach (Artist artist in listArtist)
        {
            if (artist.pinyin == pinyin)
                return;
        }
        listArtist.Add(new Artist(record));
    }

    public Song Find(uint id)
    {
        return listSong.Find(delegate(Song song)
        {
            return song.id == id;
        });
    }

    public Song Find(string pinyin)
    {
        return listSong.Find(delegate(Song song)
        {
            return song.songNamePinyin == pinyin;
        });
    }

    public List<Song> Search(string keyword)
    {
        // An empty keyword returns null rather than an empty list.
        if (string.IsNullOrEmpty(keyword))
            return null;
        List<Song> songs = new List<Song>();
        songs.AddRange(listSong.FindAll(delegate(Song song)
        {
            return song.songName.IndexOf(keyword, System.StringComparison.CurrentCultureIgnoreCase) >= 0;
        }));
        List<Artist> artists = listArtist.FindAll(delegate(Artist artist)
        {
            return artist.name.IndexOf(keyword, System.StringComparison.CurrentCultureIgnoreCase) >= 0;
        });
        // Songs matched by artist are appended after the name matches, so a song whose title and
        // artist both match appears twice.
        foreach (Artist a in artists)
        {
            songs.AddRange(SearchByArtist(a.pinyin));
        }
        return songs;
    }
    /*获得热门歌曲列表*/
    public List<Song> SortByHot()
    {
        List<Song> ret = listSong.FindAll(delegate(Song song)
            {
                return song.hot > 0;
            });
        // Only positive hot values reach the sort, so the comparer's mixed-sign branches never
        // apply here. The result is ascending; for example, hot values 3, 8, 5 sort to 3, 5, 8.
        ret.Sort(HotSongCompare);
        return ret;
    }

    public List<Song> SearchByArtist(string artist)
    {
        if (string.IsNullOrEmpty(artist))
            return null;
        return listSong.FindAll(delegate(Song song)
        {
            // Matches by artist pinyin with ordinal equality, not by display name.
            return song.artistPinyin.Equals(artist);
        });
    }

    public List<Song> SearchByAlbum(uint id)
    {
        return listSong.FindAll(delegate(Song song)
        {
            if (song.albums == null)
                return false;

            foreach (int albumId in song.albums)
                if (albumId == id)
                    return true;
            return false;
        });
    }

    private int HotSongCompare(Song obj1, Song obj2)
    {
        if (obj1.hot == obj2.hot)
            return 0;
        else if (obj1.hot > 0 && obj2.hot <= 0)
            return 1;
        else if (obj1.hot <= 0 && obj2.hot > 0)
            return -1;

        return obj1.hot - obj2.hot;
    }

    private int AlphaBeticalCompare(Artist obj1, Artist obj2)
    {
        return obj1.pinyin.CompareTo(obj2.pinyin);
    }
}

/*
 * Holds one song's display and gameplay data copied from a song record, with a static lookup that
 * builds a new Song from the record table by id. The id range decides the song type, which in turn
 * selects how the cover path is built. Album ids arrive as comma-separated text and are parsed
 * into an int array.
 */
using UnityEngine;

public class Song
{
    public uint id;
    public string songName;
    public string songNamePinyin;
    public string artist;
    public string artistPinyin;
    public int hot;
    public bool shelf;
    public string time;
    public ushort bpm;
    public int[] albums;
    public ResTable.EResSongDiffType diff;
    public bool bTop;
    public bool bNew;

    public int level;
    public Song() { }
    public Song(ResTable.Song_Client record)
    {
        this.id = record.dwID;
        this.songName = CUtility.TdrBytesToString(record.szSongName);
        this.songNamePinyin = CUtility.TdrBytesToString(record.szSongNamePinyin);
        this.artist = CUtility.TdrBytesToString(record.szArtist);
        this.artistPinyin = CUtility.TdrBytesToString(record.szArtistPinyin);
        this.hot = record.iHot;
        // Byte flags become booleans: any nonzero value counts as true.
        this.shelf = record.bShelf != 0;
        this.time = record.iTime.ToString();
        ParseAlbums(record.szAlbum);
        this.bpm = record.wBPM;
        this.diff = (ResTable.EResSongDiffType)(record.bDiff);
        this.bTop = record.bTop != 0;
        this.bNew = record.bNew != 0;
        this.level = record.bLevel;
    }

    public static Song GetSong(uint iSongResId)
    {
        CRecordMgrSys sys = CGameRoot.GetGameSystem<CRecordMgrSys>();
        ResTable.Song_Client record = sys.GetRecord<ResTable.Song_Client>(CRecordMgrSys.cIdxSong, iSongResId);
        if (record != null)
            return new Song(record);
        else
            return null;
    }

    public ESongType songType
    {
        get
        {
            // Checks run from the highest bound down: 150000 gives Rhythm, 250000 gives PaPa,
            // 99999 gives Sound, and 300000 or above gives None.
            if (id >= 300000)
                return ESongType.None;
            if (id >= 200000)
                return ESongType.PaPa;
            if (id >= 100000)
                return ESongType.Rhythm;
            return ESongType.Sound;
        }
    }

    public string CoverPath
    {
        get
        {
            // Sound songs use the artist icon; every other type uses the song icon.
            if (songType == ESongType.Sound)
                return CResPathMgr.GetSongArtistIconPath(artistPinyin);
            return CResPathMgr.GetSongIconPath(songNamePinyin);
        }
    }

    public string MidiPath
    {
        get
        {
            return artistPinyin + "/Midi";
        }
    }

    private void ParseAlbums(byte[] szAlbum)
    {
        string s = CUtility.TdrBytesToString(szAlbum);
        // Empty album text leaves albums null, which SearchByAlbum treats as no match.
        if (string.IsNullOrEmpty(s))
            return;
        string[] nums = s.Split(',');
        albums = new int[nums.Length];
        for (int i = 0; i < albums.Length; i++)
        {
            int num;
            // An entry that fails to parse is logged and left as 0, so the array keeps one slot
            // per item; for example, "3,x,7" gives {3, 0, 7}.
            if (int.TryParse(nums[i], out num))
                albums[i] = int.Parse(nums[i]);
            else
                CGameSystem.Log(ELogLevel.Error, ELogTag.Res,
                    string.Format("Albums parse error: {0}, {1}", id, s));
        }
    }
}

/*
 * Builds relative resource paths for songs and art, plus absolute paths for locally stored songs.
 * Most song files live in a folder named after the song and reuse the song name with a suffix, so
 * "abc" gives "abc/abc.mp3" or "abc/abc_Camera.xml"; icons go under fixed Artist, song and scene
 * folders instead.
 */
using UnityEngine;

public static class CResPathMgr
{
    public static string GetBGMFilePath(string songName)
    {
        //mp3
        return string.Format("{0}/{0}.mp3", songName);
    }
    /// <summary>
    /// The beat track adds a "b" after the song name, e.g. "abc/abcb.mp3".
    /// </summary>
    public static string GetBGMBeatFilePath(string songName)
    {
        //mp3
        return string.Format("{0}/{0}b.mp3", songName);
    }

	public static string GetAACBGMFilePath(string songName)
	{
		return string.Format("{0}/{0}.aac", songName);
	}
	public static string GetAACBGMBeatFilePath(string songName)
	{
		return string.Format("{0}/{0}b.aac", songName);
	}
    public static string GetTrackInfoFilePath(string songName)
    {
		return string.Format("{0}/{0}_TrackInfo.xml", songName);
    }
    /// <summary>
    /// Easy and normal have their own file names; any other difficulty value falls through to the
    /// hard file.
    /// </summary>
    public static string GetRhythmFilePath(string songName, ResTable.EResSongDiffType diff)
    {
        if (diff == ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_EASY)
            return string.Format("{0}/{0}_Rhythm_Easy.xml", songName);
        else if (diff == ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_NORMAL)
            return string.Format("{0}/{0}_Rhythm_Normal.xml", songName);
        return string.Format("{0}/{0}_Rhythm_Hard.xml", songName);
    }
    /// <summary>
    /// Same difficulty mapping as GetRhythmFilePath, with a PaPa suffix.
    /// </summary>
    public static string GetPaPaFilePath(string songName, ResTable.EResSongDiffType diff)
    {
        if (diff == ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_EASY)
            return string.Format("{0}/{0}_PaPa_Easy.xml", songName);
        else if (diff == ResTable.EResSongDiffType.RES_SONG_DIFF_TYPE_NORMAL)
            return string.Format("{0}/{0}_PaPa_Normal.xml", songName);
        return string.Format("{0}/{0}_PaPa_Hard.xml", songName);
    }
    public static string GetCameraStreamFilePath(string songName)
    {
        return string.Format("{0}/{0}_Camera.xml", songName);
    }
    public static string GetAnimationStreamFilePath(string songName)
    {
        return string.Format("{0}/{0}_Animation.xml", songName);
    }
    public static string GetMidiFilePath(string songName)
    {
        return string.Format("{0}/{0}.mid.bytes", songName);
    }
    public static string GetLyricFilePath(string songName)
    {
        return string.Format("{0}/{0}.txt", songName);
    }
    public static string GetSongArtistIconPath(string artistName)
    {
        return string.Format("Artist/{0}.jpg", artistName);
    }
    public static string GetSongIconPath(string songName)
    {
        return string.Format("song/{0}.jpg", songName);
    }
    /// <summary>
    /// Unlike the other paths this one is absolute, rooted at Unity's per-app persistent data
    /// folder.
    /// </summary>
    public static string GetLocalSongPath()
    {
        return string.Format("{0}/{1}", Application.persistentDataPath, "LocalSong");
    }
    /// <summary>
    /// The temporary recording sits directly inside the LocalSong folder, not in a song subfolder.
    /// </summary>
    public static string GetTempRecordFilePath()
    {
        return string.Format("{0}/record.tmp", GetLocalSongPath());
    }
    public static string GetSceneIconPath(string songName)
    {
        return string.Format("scene/{0}.png", songName);
    }
}

/*
 * Builds an artist entry from a song record, keeping the artist's name, pinyin and category, and
 * derives a cover image path from the pinyin.
 */
using UnityEngine;

public class Artist
{
    public enum Sort
    {
        Unknown = 0,
        All = 1,
        Male = 2,
        Female = 3,
        Group = 4,
    }
    public string name;
    public string pinyin;
    public Sort sort;
    public Texture profile;

    public Artist(ResTable.Song_Client record)
    {
        this.name = CUtility.TdrBytesToString(record.szArtist);
        this.pinyin = CUtility.TdrBytesToString(record.szArtistPinyin);
        this.sort = ParseSort(CUtility.TdrBytesToString(record.szSort));
    }

    public string CoverPath
    {
        get
        {
            return "Artist/" + pinyin + ".jpg";
        }
    }

    /// <summary>
    /// Maps the record's category text: the three recognised strings give Male, Female and Group,
    /// and anything else, including empty text, gives Unknown, so All is never produced here.
    /// </summary>
    private Sort ParseSort(string s)
    {
        if (s == "男")
            return Sort.Male;
        else if (s == "女")
            return Sort.Female;
        else if (s == "组合")
            return Sort.Group;
        return Sort.Unknown;
    }
}

/*
 * Wraps one album record from the resource table. It converts the byte fields to strings and the
 * integer type to the layout enum, then derives the cover image path from the pinyin name.
 */
using UnityEngine;

public class Album
{
    public enum Type
    {
        Fill = 1,
        Top1Bottom2 = 2,
        Top1Bottom1 = 3,
    }
    public uint id;
    public string name;
    public string pinyin;
    public Type type;
    public int subtype;
    public Texture profile;

    public Album(ResTable.ResAlbum record)
    {
        this.id = record.dwID;
        this.name = CUtility.TdrBytesToString(record.szAlbum);
        this.pinyin = CUtility.TdrBytesToString(record.szAlbumPinyin);
        // The integer is cast as is, so a value outside 1 to 3 becomes an enum value with no name.
        this.type = (Type)record.iType;
        this.subtype = record.iSubtype;
    }

    public string CoverPath
    {
        get
        {
            // For pinyin "abc" this gives "Album/abc.jpg".
            return "Album/" + pinyin + ".jpg";
        }
    }
}

/// <summary>
/// Turns numbers into art-font characters: each EArtFontType picks a base code from cStartIdx, and
/// a decimal digit or index is added to that base.
/// </summary>
public static class ArtFontTrans
{
    static readonly int[]       cStartIdx = {40, 50, 60,70, 80, 90,100};

    public static char GetChar(EArtFontType type, int idx)
    {
        return (char)(cStartIdx[(int)type] + idx);
    }

    public static string GetStringFormNum(EArtFontType type, int num)
    {
        string tmpstr = num.ToString();
        char[] c = new char[tmpstr.Length];

        for (int i = 0; i < tmpstr.Length; i++)
        {
            c[i] = (char)(cStartIdx[(int)type] + tmpstr[i] - '0');
        }

        return new string(c);
    }   
}

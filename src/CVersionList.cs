using System.Collections.Generic;
using System.IO;

/// <summary>
/// The version list of one resource root (tables, res or songs), read from VerList.lst.
///
/// File format (defined here; plain text, one item a line):
///   first line: the list version, an int (the same number VerListVer.lst holds);
///   then one line per file: path*ver*preLoadType*fileSize*loadType
///   path is the unhashed server path, e.g. "Table/C_Song.bin.bytes"; ver a ushort; preLoadType
///   0, 1 or 2; fileSize in bytes; loadType the ELoadType as a number. Empty lines are skipped.
/// </summary>
public class CVersionList
{
    public int mVer;
    public Dictionary<string, SVerData> mMap = new Dictionary<string, SVerData>();
    /// <summary>
    /// Filled by Load(sr, true): preload entries that are new or whose version changed against the
    /// list loaded before.
    /// </summary>
    public List<SVerData> mPreLoadDiff = new List<SVerData>();

    public void Clear()
    {
        mVer = 0;
        mMap.Clear();
        mPreLoadDiff.Clear();
    }

    /// <summary>
    /// Replaces the list with the one in sr. With isNew, mPreLoadDiff is computed against the
    /// entries held before.
    /// </summary>
    public void Load(StreamReader sr, bool isNew)
    {
        Dictionary<string, SVerData> map = new Dictionary<string, SVerData>();
        mPreLoadDiff.Clear();

        mVer = int.Parse(sr.ReadLine());
        string line = sr.ReadLine();
        while (line != null)
        {
            if (line.Length > 0)
            {
                string[] items = line.Split('*');
                SVerData verData = new SVerData(items[0], ushort.Parse(items[1]), byte.Parse(items[2]), uint.Parse(items[3]), (ELoadType)byte.Parse(items[4]));
                map[verData.mPath] = verData;

                if (isNew && verData.mPreLoadType != 0)
                {
                    SVerData oldData;
                    if (!mMap.TryGetValue(verData.mPath, out oldData) || oldData.mVer != verData.mVer)
                    {
                        mPreLoadDiff.Add(verData);
                    }
                }
            }
            line = sr.ReadLine();
        }

        mMap = map;
    }
}

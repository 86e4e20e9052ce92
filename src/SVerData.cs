/// <summary>
/// One entry of a version list, or of the preload difference file. mPath is the server path
/// (root/sub/path, not hashed); mPreLoadType 0 means on demand, 1 optional preload, 2 required
/// preload.
/// </summary>
public struct SVerData
{
    public string mPath;
    public ushort mVer;
    public byte mPreLoadType;
    public uint mFileSize;
    public ELoadType mLoadType;

    public SVerData(string path, ushort ver, byte preLoadType, uint fileSize, ELoadType loadType)
    {
        mPath = path;
        mVer = ver;
        mPreLoadType = preLoadType;
        mFileSize = fileSize;
        mLoadType = loadType;
    }
}

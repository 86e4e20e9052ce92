using System.IO;
using System.Text;
using System.Xml.Serialization;

/// <summary>
/// The root config downloaded from the resource server (the "web config"): game and directory
/// server addresses, the url and cache folders of the three resource roots, and the version
/// update switches. Stored as XML of this class (element names are the field names).
/// </summary>
public class CRootCfg
{
    public bool mUseTGCP = true;
    public bool mUseTDir;
    public string mQQServerIp;
    public int mQQServerPort;
    public string mWXServerIp;
    public int mWXServerPort;
    public string mQQTDirServerIp;
    public int mQQTDirServerPort;
    public string mWXTDirServerIp;
    public int mWXTDirServerPort;

    public string mTableUrlCfgPath;
    public string mTableCacheCfgPath;
    public string mResUrlCfgPath;
    public string mResCacheCfgPath;
    public string mSongUrlCfgPath;
    public string mSongCacheCfgPath;

    public int mEnableUpdate;
    public string mVersion;
    public int mForceUpdateVersion;
    public string mUpdateVersionURL;

    public string mMusicShareWebSetUrl;

    public static CRootCfg Deserialize(Stream stream)
    {
        XmlSerializer deserializer = new XmlSerializer(typeof(CRootCfg));
        return (CRootCfg)deserializer.Deserialize(stream);
    }

    /// <summary>
    /// The web config wins; the local one is used only when there is no web config.
    /// </summary>
    public static CRootCfg CombineLocalAndWeb(CRootCfg localCfg, CRootCfg webCfg)
    {
        return webCfg != null ? webCfg : localCfg;
    }

    public override string ToString()
    {
        StringBuilder sb = new StringBuilder("RootCfg:");
        foreach (var field in typeof(CRootCfg).GetFields())
        {
            sb.AppendFormat(" {0}={1}", field.Name, field.GetValue(this));
        }
        return sb.ToString();
    }
}

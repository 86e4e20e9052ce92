using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The built-in config (Resources "Config/GameCfgAndroid"): where the resource server is and
/// where its root config lies. Stored as XML of this class, e.g.
/// &lt;CGameCfg&gt;&lt;UrlBasePath&gt;file:///.../Assets/Web&lt;/UrlBasePath&gt;&lt;RootCfgPath&gt;RootCfg.xml&lt;/RootCfgPath&gt;&lt;DoPathHash&gt;false&lt;/DoPathHash&gt;&lt;/CGameCfg&gt;
/// </summary>
public class CGameCfg
{
    public string UrlBasePath;
    public string RootCfgPath;
    public bool DoPathHash;

    public static CGameCfg Deserialize(Stream stream)
    {
        XmlSerializer deserializer = new XmlSerializer(typeof(CGameCfg));
        return (CGameCfg)deserializer.Deserialize(stream);
    }
}

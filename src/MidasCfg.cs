using System.IO;
using System.Xml.Serialization;

/// <summary>
/// Payment SDK settings (Resources "Config/MidasCfg"), handed to the platform as they are. Stored
/// as XML of this class.
/// </summary>
public class MidasCfg
{
    public string mSandboxString;
    public bool mDebugMode;
    public string mZoneID;
    public string mYueKaCode;
    public string mYuekKaName;

    public static MidasCfg Deserialize(Stream stream)
    {
        XmlSerializer deserializer = new XmlSerializer(typeof(MidasCfg));
        return (MidasCfg)deserializer.Deserialize(stream);
    }
}

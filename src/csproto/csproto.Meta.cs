namespace csproto
{
    /// <summary>
    /// Fixed identity values for the protocol library; every getter returns a constant and has no
    /// side effects.
    /// </summary>
    public class MetaLib
    {
        // Latest metalib version ID
        public static int getVersion()
        {
            return 8;
        }
        // Metalib name
        public static string getName()
        {
            return "csproto";
        }
        // Metalib md5 sum
        public static string getMd5Sum()
        {
            return "c089b7925a739c885e57d591e62ebed4";
        }
        // TDR version
        public static string getTdrVersion()
        {
            return "2.6.10, build at 20140619";
        }
    }
}

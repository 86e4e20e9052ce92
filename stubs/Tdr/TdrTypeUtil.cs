// Stand-in for the TDR runtime's type helpers.
namespace tsf4g_tdr_csharp
{
    public static class TdrTypeUtil
    {
        public static int cstrlen(byte[] str)
        {
            int i = 0;
            while (i < str.Length && str[i] != 0)
            {
                i++;
            }
            return i;
        }
    }
}

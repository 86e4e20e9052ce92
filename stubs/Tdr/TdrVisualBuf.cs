// Stand-in for the TDR runtime's text buffer that visualize writes into.
using System.Text;

namespace tsf4g_tdr_csharp
{
    public class TdrVisualBuf
    {
        StringBuilder visualBuf = new StringBuilder();

        public TdrError.ErrorType sprintf(string format, params object[] args)
        {
            visualBuf.AppendFormat(format, args);
            return TdrError.ErrorType.TDR_NO_ERROR;
        }

        public string getVisualBuf()
        {
            return visualBuf.ToString();
        }
    }
}

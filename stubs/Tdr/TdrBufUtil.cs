// Stand-in for the TDR runtime's visualize helpers: one "[name]: value" line per field, indented by level.
using System.Text;

namespace tsf4g_tdr_csharp
{
    public static class TdrBufUtil
    {
        static string Indent(int indent)
        {
            return indent > 0 ? new string(' ', indent * 4) : "";
        }

        static TdrError.ErrorType printName(ref TdrVisualBuf buf, int indent, string name)
        {
            return buf.sprintf("{0}{1}: ", Indent(indent), name);
        }

        public static TdrError.ErrorType printVariable(ref TdrVisualBuf buf, int indent, char sep, string name, bool withSep)
        {
            TdrError.ErrorType ret = buf.sprintf("{0}{1}:", Indent(indent), name);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR && withSep)
            {
                ret = buf.sprintf("{0}", sep);
            }
            return ret;
        }

        public static TdrError.ErrorType printVariable(ref TdrVisualBuf buf, int indent, char sep, string name, string format, object value)
        {
            TdrError.ErrorType ret = printName(ref buf, indent, name);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                ret = buf.sprintf(format + "{1}", value, sep);
            }
            return ret;
        }

        public static TdrError.ErrorType printArray(ref TdrVisualBuf buf, int indent, char sep, string name, long count)
        {
            return buf.sprintf("{0}{1}[{2}]: ", Indent(indent), name, count);
        }

        public static TdrError.ErrorType printString(ref TdrVisualBuf buf, int indent, char sep, string name, byte[] str)
        {
            TdrError.ErrorType ret = printName(ref buf, indent, name);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                ret = buf.sprintf("{0}{1}", Encoding.UTF8.GetString(str, 0, TdrTypeUtil.cstrlen(str)), sep);
            }
            return ret;
        }

        public static TdrError.ErrorType printTdrIP(ref TdrVisualBuf buf, int indent, char sep, string name, uint ip)
        {
            TdrError.ErrorType ret = printName(ref buf, indent, name);
            if (ret == TdrError.ErrorType.TDR_NO_ERROR)
            {
                ret = buf.sprintf("{0}.{1}.{2}.{3}{4}", ip & 0xff, (ip >> 8) & 0xff, (ip >> 16) & 0xff, ip >> 24, sep);
            }
            return ret;
        }
    }
}

// Stand-in for the TDR runtime's error codes (tsf4g_tdr_csharp.TdrError).
namespace tsf4g_tdr_csharp
{
    public class TdrError
    {
        public enum ErrorType
        {
            TDR_NO_ERROR = 0,
            TDR_ERR_SHORT_BUF_FOR_WRITE = -1,
            TDR_ERR_SHORT_BUF_FOR_READ = -2,
            TDR_ERR_STR_LEN_TOO_BIG = -3,
            TDR_ERR_STR_LEN_TOO_SMALL = -4,
            TDR_ERR_STR_LEN_CONFLICT = -5,
            TDR_ERR_MINUS_REFER_VALUE = -6,
            TDR_ERR_REFER_SURPASS_COUNT = -7,
            TDR_ERR_ARG_IS_NULL = -8,
            TDR_ERR_CUTVER_TOO_SMALL = -9,
            TDR_ERR_CUTVER_CONFILICT = -10,
            TDR_ERR_NET_CUTVER_INVALID = -11,
            TDR_ERR_HAVE_NOT_SET_SIZEINFO = -12,
            TDR_ERR_VAR_ARRAY_CONFLICT = -13,
            TDR_ERR_INVALID_BUFFER_PARAMETER = -14,
        }

        public static string getErrorString(ErrorType errorCode)
        {
            switch (errorCode)
            {
                case ErrorType.TDR_NO_ERROR: return "no error";
                case ErrorType.TDR_ERR_SHORT_BUF_FOR_WRITE: return "buffer too short for write";
                case ErrorType.TDR_ERR_SHORT_BUF_FOR_READ: return "buffer too short for read";
                case ErrorType.TDR_ERR_STR_LEN_TOO_BIG: return "string longer than its field";
                case ErrorType.TDR_ERR_STR_LEN_TOO_SMALL: return "string length too small";
                case ErrorType.TDR_ERR_STR_LEN_CONFLICT: return "string length does not match its content";
                case ErrorType.TDR_ERR_MINUS_REFER_VALUE: return "negative refer value";
                case ErrorType.TDR_ERR_REFER_SURPASS_COUNT: return "refer value exceeds array count";
                case ErrorType.TDR_ERR_ARG_IS_NULL: return "argument is null";
                case ErrorType.TDR_ERR_CUTVER_TOO_SMALL: return "cut version below base version";
                case ErrorType.TDR_ERR_CUTVER_CONFILICT: return "cut version conflict";
                case ErrorType.TDR_ERR_NET_CUTVER_INVALID: return "invalid cut version in stream";
                case ErrorType.TDR_ERR_HAVE_NOT_SET_SIZEINFO: return "no size info set";
                case ErrorType.TDR_ERR_VAR_ARRAY_CONFLICT: return "variable array count conflict";
                case ErrorType.TDR_ERR_INVALID_BUFFER_PARAMETER: return "invalid buffer parameter";
            }
            return "unknown error " + (int)errorCode;
        }
    }
}

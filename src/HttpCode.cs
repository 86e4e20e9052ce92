/// <summary>
/// HTTP status codes that the downloader handles (compared with HttpResponseHeader.Result).
/// </summary>
public static class HttpCode
{
    public const int OK = 200;
    public const int MOVED_PER = 301;
    public const int MOVED_TEMP = 302;
}

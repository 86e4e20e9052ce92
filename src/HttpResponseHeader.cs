/*
 * Parses the text of an HTTP response head into a numeric status code and a table of header
 * fields. Lines are split on CRLF, the status is the second space-separated word of the first
 * line, and each later line with a colon is split at its first colon into a trimmed key and value.
 */
using System;
using System.Collections.Generic;

public class HttpResponseHeader
{
	
	const string strLineEnd = "\r\n";
	Dictionary<string, string> mHeaderDict;
    
    int mResult;
    public int Result { get { return mResult; } }
    public HttpResponseHeader(string strResHead)
	{
        mHeaderDict = new Dictionary<string, string>();
        ParseHeader(strResHead);
	}
    void ReadLines(string strHeader, List<string> lines)
    {
        int pos = 0;
        int nextPos = strHeader.IndexOf(strLineEnd, pos);
        // A CRLF at index 0 stops the loop, and any text after the last CRLF becomes a final line;
        // e.g. "HTTP/1.1 200 OK\r\nA: b" gives two lines.
        while (nextPos > 0)
        {
            string strLine = strHeader.Substring(pos, nextPos - pos);
            lines.Add(strLine);
            pos = nextPos + strLineEnd.Length;
            nextPos = strHeader.IndexOf(strLineEnd, pos);
        }
        if (pos < strHeader.Length)
        {
            string strLast = strHeader.Substring(pos);
            lines.Add(strLast);
        }
    }
    void ParseHeader(string strHeader)
    {
        mHeaderDict.Clear();
        mResult = 0;

        List<string> lines = new List<string>();
        ReadLines(strHeader, lines);

        // Needs at least one line with a space in it, or the indexing throws; a non-numeric code
        // leaves Result at 0.
        string[] subStrings = lines[0].Split(' ');
        string strResultCode = subStrings[1].Trim();
        int.TryParse(strResultCode, out mResult);

        for (int i = 1; i < lines.Count; i++)
        {
            string strLine = lines[i];
            int pos = strLine.IndexOf(':');
            if (pos != -1)
            {
                string key = strLine.Substring(0, pos).Trim();
                string value = strLine.Substring(pos + 1).Trim();
                mHeaderDict[key] = value;
            }
        }
    }

    public string Get(string strKey)
    {
        if (mHeaderDict.ContainsKey(strKey))
        {
            return mHeaderDict[strKey];
        }
        return null;
    }
}

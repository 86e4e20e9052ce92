/*
 * Builds the text of an HTTP/1.1 request head: the method (GET unless SetMethod changes it) and
 * path on the first line, then one "Key: Value" line per stored header, then a closing blank line,
 * with every line ended by CRLF.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class HttpRequestHeader
{
    Dictionary<string, string> mHeaderDict = new Dictionary<string, string>();

    string mMethod = "GET";
    string mPathAndQuery;

    public HttpRequestHeader()
    {

    }

    public void Set(string key, string Value)
    {
        // Setting a key that already exists replaces its value, so each header is written once.
        mHeaderDict[key] = Value;
    }

    public void SetPathAndQuery(string PathAndQuery)
    {
        mPathAndQuery = PathAndQuery;
    }

    public override string ToString()
    {
        string strLineOne = String.Format("{0} {1} HTTP/1.1\r\n", mMethod, mPathAndQuery);
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append(strLineOne);
        foreach (var keyValue in mHeaderDict)
        {
            string line = String.Format("{0}: {1}\r\n", keyValue.Key, keyValue.Value);
            strBuilder.Append(line);
        }
        strBuilder.Append("\r\n");
        return strBuilder.ToString();
    }

    public void SetMethod(string method)
    {
        mMethod = method;
    }
}

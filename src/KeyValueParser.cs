/*
 * Parses a notification string of semicolon-separated key=value pairs into a dictionary and then
 * serves typed lookups from it. Parse must run before the getters, and each call discards what the
 * previous one stored.
 */
using System.Collections.Generic;

public class KeyValueParser
{
    private Dictionary<string, string> mKeyValueDict = new Dictionary<string, string>();

    public void Parse(string strNotify)
    {
        mKeyValueDict.Clear();
        string[] notifySplits = strNotify.Split(';');
        foreach (var eachNotify in notifySplits)
        {
            UnityEngine.Debug.Log(eachNotify);
            // Segments without '=' are skipped. For "a=1=2" only "1" is kept, and a repeated key
            // keeps its last value.
            string[] keyValueSplits = eachNotify.Split('=');
            if (keyValueSplits.Length >= 2)
            {
                mKeyValueDict[keyValueSplits[0]] = keyValueSplits[1];
            }
        }
    }

    public string GetStringValue(string strKey)
    {
        string strValue = string.Empty;
        if (mKeyValueDict.ContainsKey(strKey))
        {
            strValue = (string)mKeyValueDict[strKey];
        }
        return strValue;
    }

    public int GetIntValue(string strKey)
    {
        // Missing keys and values that fail to parse both yield 0, since TryParse writes 0 on
        // failure. The other numeric getters behave the same way, and GetStringValue returns an
        // empty string.
        int iValue = 0;
        if (mKeyValueDict.ContainsKey(strKey))
        {
            int.TryParse((string)mKeyValueDict[strKey], out iValue);
        }
        return iValue;
    }

    public uint GetUIntValue(string strKey)
    {
        uint uiValue = 0;
        if (mKeyValueDict.ContainsKey(strKey))
        {
            uint.TryParse((string)mKeyValueDict[strKey], out uiValue);
        }
        return uiValue;
    }

    public float GetFloatValue(string strKey)
    {
        float fValue = 0.0f;
        if (mKeyValueDict.ContainsKey(strKey))
        {
            float.TryParse((string)mKeyValueDict[strKey], out fValue);
        }
        return fValue;
    }
}

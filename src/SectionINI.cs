/*
 * Holds one named section of key/value strings and reads values as typed data. Missing keys or
 * unparseable text give a default instead of an exception: null for strings and arrays, false for
 * bools, 0 for ints.
 */
using UnityEngine;
using System.Collections.Generic;

public class SectionINI
{
    public SectionINI()
    {
        Properties = new Dictionary<string, string>();
    }

    public string GetString(string key)
    {
        if(Properties.ContainsKey(key))
        {
            return Properties[key];
        }

        return null;
    }

    public bool GetBool(string key)
    {
        try
        {
            string value = Properties[key];
            bool val = bool.Parse(value);
            return val;

        }catch(System.Exception e)
        {
            return false;
        }
    }

    public int GetInt(string key)
    {
        try
        {
            string value = Properties[key];
            int val = int.Parse(value);

            return val;
        }catch(System.Exception e)
        {
            return 0;
        }
    }

    public string [] GetArray(string key)
    {
        try
        {
            string value = Properties[key];
            // The value is split on commas with no other processing, so "1,,2" gives three
            // elements with an empty middle one.
            return value.Split(',');
        }
        catch (System.Exception e)
        {
            return null;
        }
    }

    public bool[] GetBoolArray(string key)
    {
        string [] value = GetArray(key);
        if (value == null)
            return null;

        bool[] val = new bool[value.Length];
        for (int i = 0; i < val.Length; ++i)
        {
            try
            {
                // An element that fails to parse stays false, so "true,x" gives true, false.
                val[i] = bool.Parse(value[i]);
            }
            catch (System.Exception e) { }
        }

        return val;
    }

     public int[] GetIntArray(string key)
     {
         string[] value = GetArray(key);
         if (value == null)
             return null;

         int[] val = new int[value.Length];
         for (int i = 0; i < val.Length; ++i)
         {
             try
             {
                 // An element that fails to parse stays 0, so "1,x,3" gives 1, 0, 3.
                 val[i] = int.Parse(value[i]);
             }catch(System.Exception e){}
         }

         return val;
     }

    

    public string Section;
    public Dictionary<string, string> Properties;
}

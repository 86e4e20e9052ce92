/*
 * Static helpers that look up components under a GameObject, matching either by object name or by
 * type alone.
 */
using System;
using UnityEngine;

public class PrefabHelper
{
    public PrefabHelper()
    {
    }

    //get type by name
    public static System.Type GetType(string name)
    {
        // Only names that begin with "btn" map to UIButton; any other name, including one that
        // merely contains "btn" later, returns null.
        if (name.IndexOf("btn") == 0) return typeof(UIButton);//set type by name
        return null;
    }

    //get control
    public static T Find<T>(GameObject ancestor, string name) where T : Component
    {
        // Inactive children are searched too, and the first component whose object name matches
        // exactly is returned.
        T[] objs = ancestor.GetComponentsInChildren<T>(true);
        foreach (T obj in objs)
        {
            if (obj.name == name) return obj;
        }
        return null;
    }

    //get control with specified type
    static public T Find<T>(GameObject ancestor, bool includeInactive) where T : Component
    {
        T[] arr = ancestor.GetComponentsInChildren<T>(includeInactive);
        if (arr.Length == 0) return null;

        // When several components match, a log line is written and the first one found is still
        // returned.
        if (arr.Length > 1)
        {
            UnityEngine.Debug.Log("Object more than 1.");
        }

        return arr[0];
    }

    //get control with specified type
    static public T Find<T>(GameObject ancestor) where T : Component
    {
        return Find<T>(ancestor, true);
    }
}

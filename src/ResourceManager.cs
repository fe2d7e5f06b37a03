/*
 * Wraps Resources.Load, which is synchronous, so each callback runs before the method returns, and
 * only when the asset exists; a missing path is silently ignored.
 */
using System;
using UnityEngine;

public class ResourceManager
{
    public static void LoadGameObject(string path, Action<GameObject> callback)
    {
        GameObject prefab = Resources.Load(path) as GameObject;
        if (prefab != null)
        {
            callback(prefab);
        }
    }
    public static void LoadRes(string path, Action<object[]> callback)
    {
        object obj = Resources.Load(path);
        if (obj != null)
        {
            // The single asset is passed as a one-element array, which callers read as args[0].
            callback(new object[] { obj });
        }
    }
}

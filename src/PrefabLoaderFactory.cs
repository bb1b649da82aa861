using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads a prefab by its resource path and keeps one instance a path, so that the path is also the
/// key for destroying it. Only one scene is ever loaded here, so an instance kept across scene
/// loads (dontDestroyOnLoad) is kept like any other.
/// </summary>
public static class PrefabLoaderFactory
{
    private static readonly Dictionary<string, GameObject> mCached = new Dictionary<string, GameObject>();

    public static GameObject GetObjWithCached(string path, bool dontDestroyOnLoad)
    {
        GameObject obj;
        if (mCached.TryGetValue(path, out obj) && obj != null)
        {
            return obj;
        }
        GameObject prefab = Resources.Load<GameObject>(path);
        if (prefab == null)
        {
            return null;
        }
        obj = Object.Instantiate(prefab);
        mCached[path] = obj;
        return obj;
    }

    public static void DestroyObjWithCached(string path)
    {
        GameObject obj;
        if (mCached.TryGetValue(path, out obj))
        {
            Object.Destroy(obj);
            mCached.Remove(path);
        }
    }
}

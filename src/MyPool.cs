using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Pool of table objects by name: reuses an inactive one or makes one from Resources/Prefabs.
/// </summary>
public static class MyPool
{
    public interface IGetAssetListener
    {
        void Succeed(GameObject go);
        void Failure();
    }

    private static Dictionary<string, List<GameObject>> mPool = new Dictionary<string, List<GameObject>>();

    /// <summary>Hands listener an object of that name; type tells the caller's kind of request and is not told apart here.</summary>
    public static void GetObject(string name, IGetAssetListener listener, int type = 0)
    {
        GameObject go = null;
        List<GameObject> list;
        if (mPool.TryGetValue(name, out list))
        {
            list.RemoveAll(o => o == null);
            go = list.Find(o => !o.activeSelf);
        }
        if (go == null)
        {
            GameObject prefab = Resources.Load<GameObject>("Prefabs/" + name);
            if (prefab == null)
            {
                listener.Failure();
                return;
            }
            go = Object.Instantiate(prefab);
            if (list == null)
            {
                list = new List<GameObject>();
                mPool[name] = list;
            }
            list.Add(go);
        }
        go.name = name;
        if (go.CompareTag(ObjectName.MagicCoinTag))
        {
            StaticData.currentMagicCoinCount++;
        }
        listener.Succeed(go);
    }

    public static void ReturnObject(GameObject go)
    {
        if (go == null || !go.activeSelf)
        {
            return;
        }
        if (go.CompareTag(ObjectName.MagicCoinTag))
        {
            StaticData.currentMagicCoinCount--;
        }
        go.SetActive(false);
    }
}

/*
 * Keeps one shared instance: Instance() creates it under a lock on the first call and returns the
 * same object afterwards.
 */
using UnityEngine;
using Assets.Scripts.GrowUpBase;

/// <summary>
/// Player的方向引导类
/// </summary>
public class PlayerGuidance : MonoBehaviour 
{

    private static PlayerGuidance instance;
    private PlayerGuidance() { }

    /// <summary>
    /// 单列化
    /// </summary>
    public static PlayerGuidance Instance()
    {
        lock (_lock)
        {
            if (instance == null)
            {
                instance = new GameObject("PlayerGuidance").AddComponent<PlayerGuidance>();
            }
        }
        return instance;
    }
    private static object _lock = new object();
}

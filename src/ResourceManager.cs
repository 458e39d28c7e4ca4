using UnityEngine;

public enum ResourceType
{
    UI,
    ChangeMode,
    Sound,
    ItemSprite
}

/// <summary>
/// Loads a resource from the folder of its kind.
/// </summary>
public class ResourceManager
{
    public static T Load<T>(ResourceType type, string name) where T : Object
    {
        string folder = type == ResourceType.UI ? "UI/" : type == ResourceType.ChangeMode ? "UI/ChangeMode/" : type == ResourceType.Sound ? "Sound/" : "UI/Item/";
        return Resources.Load<T>(folder + name);
    }
}

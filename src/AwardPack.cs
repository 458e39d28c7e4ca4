using System.Collections.Generic;

/// <summary>
/// A prop award waiting to be shown: its kind and count.
/// </summary>
public class AwardPack
{
    public int daoJuType;
    public int daoJuCount;
}

/// <summary>
/// Award packs waiting by type.
/// </summary>
public class MyMessageType
{
    public static Dictionary<int, AwardPack> pending = new Dictionary<int, AwardPack>();

    /// <summary>The pack waiting for this type, taken; null when none waits.</summary>
    public static AwardPack getJiangLiType(int type)
    {
        AwardPack pack;
        if (pending.TryGetValue(type, out pack))
        {
            pending.Remove(type);
        }
        return pack;
    }
}

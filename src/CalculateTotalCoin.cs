using UnityEngine;

/// <summary>
/// Adds to and takes from the coins (type 0) and special coins (type 1) held, and shows them.
/// </summary>
public class CalculateTotalCoin
{
    public static void addMagicOrCoin(short type, short count)
    {
        if (type == 0)
        {
            StaticData.currentTotalCoins += count;
            if (Canvas_GameUI.Instance != null)
            {
                Canvas_GameUI.Instance.showCoinNumber(StaticData.currentTotalCoins);
            }
            else
            {
                SaveData.Instance._saveData_one("currentTotalCoins", StaticData.currentTotalCoins);
            }
        }
        else
        {
            StaticData.currentTotalMagicCoin += count;
            if (Canvas_GameUI.Instance != null)
            {
                Canvas_GameUI.Instance.showMagicCoinNumber(StaticData.currentTotalMagicCoin);
            }
            else
            {
                SaveData.Instance._saveData_one("currentTotalMagicCoin", StaticData.currentTotalMagicCoin);
            }
        }
    }

    /// <summary>
    /// A caught coin: Coin_n pays n coins times the mode, MagicCoin_n pays n special coins; either
    /// gives as much experience.
    /// </summary>
    public static void addMagicOrCoin(GameObject go)
    {
        string[] parts = go.name.Split('_');
        int value = parts.Length == 2 ? int.Parse(parts[1]) : 1;
        if (parts[0] == "MagicCoin")
        {
            StaticData.currentMagicCoinCount--;
            addMagicOrCoin(1, (short)value);
        }
        else
        {
            value *= (int)GameLogic.Instance.CurDoubleType;
            addMagicOrCoin(0, (short)value);
        }
        if (GradeControl.instance != null)
        {
            GradeControl.instance.AddLevel(value);
        }
    }

    /// <summary>Pays for a drop: count is negative.</summary>
    public static void returnMagicOrCoin(short type, short count)
    {
        addMagicOrCoin(type, count);
    }
}

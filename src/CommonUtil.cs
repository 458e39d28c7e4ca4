using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Helpers the views share: finding children by name, showing numbers as digit sprites, weighted picks.
/// </summary>
public class CommonUtil
{
    /// <summary>Adds every descendant of root whose name is in names.</summary>
    public static void GetTransformInChild(List<string> names, Transform root, ref List<Transform> result)
    {
        for (int i = 0; i < root.childCount; ++i)
        {
            Transform child = root.GetChild(i);
            if (names.Contains(child.name))
            {
                result.Add(child);
            }
            GetTransformInChild(names, child, ref result);
        }
    }

    /// <summary>
    /// Shows number in the digit slots, right-aligned; slots left of the number are hidden.
    /// </summary>
    public static void ChangeNumberToSprite(Sprite[] digits, List<Transform> slots, long number)
    {
        string text = System.Math.Abs(number).ToString();
        for (int i = 0; i < slots.Count; ++i)
        {
            int index = text.Length - slots.Count + i;
            slots[i].gameObject.SetActive(index >= 0);
            if (index >= 0)
            {
                slots[i].GetComponent<Image>().sprite = digits[text[index] - '0'];
            }
        }
    }

    /// <summary>A random index, each with the chance of its weight.</summary>
    public static int RandomIndexByWeight(List<int> weights)
    {
        int total = 0;
        foreach (int w in weights)
        {
            total += w;
        }
        int r = Random.Range(0, total);
        for (int i = 0; i < weights.Count; i++)
        {
            if (r < weights[i])
            {
                return i;
            }
            r -= weights[i];
        }
        return -1;
    }
}

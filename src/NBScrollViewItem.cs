using UnityEngine;

/// <summary>
/// A row of an NBScrollView and the index of its entry.
/// </summary>
public class NBScrollViewItem : MonoBehaviour
{
    public int Index;
}

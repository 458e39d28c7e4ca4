using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A list view: one row made from the item template for each entry, handed to onInitializeItem.
/// </summary>
public class NBScrollView : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int dataIndex);

    public GameObject itemTemplate;
    public Transform content;
    public OnInitializeItem onInitializeItem;

    public List<NBScrollViewItem> ListItem = new List<NBScrollViewItem>();

    public void Init(int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject go = (GameObject)Instantiate(itemTemplate, content);
            go.name = itemTemplate.name + "_" + i;
            go.SetActive(true);
            NBScrollViewItem item = go.AddComponent<NBScrollViewItem>();
            item.Index = i;
            ListItem.Add(item);
            if (onInitializeItem != null)
            {
                onInitializeItem(go, i);
            }
        }
    }
}

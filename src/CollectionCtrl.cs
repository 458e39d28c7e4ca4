using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A row of the collection view: a collection's name, buff level and its items with their counts.
/// An item with a count can be sold; the level button offers the buff's level up.
/// </summary>
public class CollectionCtrl : MonoBehaviour
{
    public Text text_Name;
    public Text text_Level;
    public Button button_LevelUp;
    public Button[] button_Items;
    public Text[] text_ItemCounts;
    public Image[] image_Items;

    public void Init(CollectionInfo info)
    {
        GameLogic logic = GameLogic.Instance;
        int collectionID = info.id;
        text_Name.text = info.name;
        text_Level.text = "Level " + logic.GetCollectionLevel(collectionID);
        button_LevelUp.onClick.RemoveAllListeners();
        button_LevelUp.onClick.AddListener(() => Canvas_Collection.Instance.ShowCollectionBuffLevelUp(collectionID));
        for (int i = 0; i < button_Items.Length; i++)
        {
            bool used = i < info.items.Count;
            button_Items[i].gameObject.SetActive(used);
            if (!used)
            {
                continue;
            }
            int itemID = info.items[i];
            int count = logic.GetCollectionItemCount(itemID);
            image_Items[i].sprite = ResourceManager.Load<Sprite>(ResourceType.ItemSprite, logic.GetItemImageNameByID(itemID));
            text_ItemCounts[i].text = logic.GetCollectionItemInfoByID(itemID).itemName + " x" + count;
            button_Items[i].interactable = count > 0;
            button_Items[i].onClick.RemoveAllListeners();
            button_Items[i].onClick.AddListener(() => Canvas_Collection.Instance.SellCollectionItem(itemID));
        }
    }
}

/*
 * Runs the collection screen: a scroll view of collections plus two popups, one for selling an
 * item and one for upgrading a collection's buff. Each popup stores the ID it was opened for and
 * resets it to -1 when hidden, and the click handlers read that ID before hiding. Scroll row i
 * shows collection ID i + 1. The game state is Collection while the screen is enabled and returns
 * to GameUI on close or hide.
 */
using UnityEngine;
using UnityEngine.UI;
public class Canvas_Collection : BaseUI {

    private static Canvas_Collection instance;
    public GameObject go_SellCollectionItem;
    public GameObject go_CollectionBuffLevelUp;
    public Button button_Sell;
    public Button button_CloseSell;
	public Button button_LevelUp;    
	public Button button_CloseLevelUp;    
	public Text text_BuffDes;
	public Button button_Close;
    public Image image_Sell;
    public NBScrollView nbScrollView;
    /// <summary>
    /// Stays true until Start builds the scroll view; Unity runs OnEnable before Start, so the
    /// first OnEnable must not refresh rows that do not exist yet.
    /// </summary>
    private bool isFirst = true;
    /// <summary>
    /// -1 means no sell popup is open for an item.
    /// </summary>
    private int mSellCollectionItemID = -1;
	private int mCollectionBuffLevelUpID = -1;

    public static Canvas_Collection Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;

		// Listeners are added only when every button of a group is assigned, so a canvas missing
		// one leaves that whole group without handlers.
		if (button_Close != null && button_CloseSell != null && button_Sell != null) {
			button_Close.onClick.AddListener (OnClickClose);
			button_CloseSell.onClick.AddListener (OnClickCloseSell);
			button_Sell.onClick.AddListener (OnClickSell);
		}
		if (button_CloseLevelUp != null && button_LevelUp != null) {
			button_CloseLevelUp.onClick.AddListener (OnClickCloseLevelUp);
			button_LevelUp.onClick.AddListener (OnClickCollectionBuffLevelUp);
		}

        HideSellCollectionItem();
		HideCollectionBuffLevelUp ();
    }
    void OnEnable()
    {
        StaticData.currentGameState = StaticData.GameState.Collection;

        if (isFirst)
        {
            return;
        }
        else
        {
            RefreshAllItem();
            HideSellCollectionItem();
			HideCollectionBuffLevelUp();
        }
    }
    void Start()
    {
		nbScrollView.onInitializeItem = onInitializeItem;
		nbScrollView.Init(SettingsManager.CollectionInfoDic.Count);
        isFirst = false;
    }
   

	#region button handler
    void OnClickClose()
    {
        ViewMgr.Instance.HideView(ObjectName._Canvas_Collection);

        StaticData.currentGameState = StaticData.GameState.GameUI;
    }

    void OnClickCloseSell()
    {
        HideSellCollectionItem();
    }
	void OnClickCloseLevelUp()
	{
		HideCollectionBuffLevelUp ();
	}
	void OnClickCollectionBuffLevelUp()
	{
		// The level-up must run before hiding, because hiding resets mCollectionBuffLevelUpID to
		// -1.
		CollectionBuffLevelUp ();
		HideCollectionBuffLevelUp ();
	}

    void OnClickSell()
    {
        // Selling and the analytics event both read mSellCollectionItemID, so they come before
        // HideSellCollectionItem clears it.
        GameLogic.Instance.SellCollectionItem(mSellCollectionItemID);
		GAStats.Instance.SendEvent ("sell","clickSell","collectionItem"+mSellCollectionItemID);
        HideSellCollectionItem();
    }
	#endregion
    void onInitializeItem(GameObject go, int dataIndex)
    {
        CollectionCtrl ctrl = go.GetComponent<CollectionCtrl>();
        if (ctrl != null)
        {
			// dataIndex is zero-based while IDs start at 1, so row 0 shows collection 1.
			ctrl.Init(GameLogic.Instance.GetCollectionInfoByID(dataIndex+1));
        }

    }
    /// <summary>
    /// 刷新所有Item
    /// </summary>
    public void RefreshAllItem()
    {
        // Re-initialises only the rows the scroll view currently holds, each from its own Index,
        // so they show fresh data when the screen is shown again.
        foreach (NBScrollViewItem item in nbScrollView.ListItem)
        {
            CollectionCtrl ctrl = item.gameObject.GetComponent<CollectionCtrl>() ;
            if (ctrl != null)
            {
				ctrl.Init(GameLogic.Instance.GetCollectionInfoByID(item.Index+1));
            }
        }
    }
    /// <summary>
    /// 出售收藏品
    /// </summary>
    /// <param name="collectionItemID"></param>
    public void SellCollectionItem(int collectionItemID)
    {
		if (go_SellCollectionItem != null) {
			mSellCollectionItemID = collectionItemID;
			CollectionItemInfo info =GameLogic.Instance.GetCollectionItemInfoByID(collectionItemID);
			if (image_Sell != null) {
				// Loads the item's sprite by name from Resources under UI/Item.
				image_Sell.sprite = Resources.Load<Sprite> ("UI/Item/" + info.imageName);
			}
			go_SellCollectionItem.SetActive (true);
		}
    }
	/// <summary>
	/// 收藏品Buff升级 
	/// </summary>
	/// <param name="collectionID">收藏品ID.</param>
	public void ShowCollectionBuffLevelUp(int collectionID)
	{
		if (go_CollectionBuffLevelUp != null) {
			mCollectionBuffLevelUpID = collectionID;
			CollectionInfo info = GameLogic.Instance.GetCollectionInfoByID(collectionID);
			if(info !=null&& text_BuffDes!=null){
				text_BuffDes.text = info.buffDescription;
			}
			if (button_LevelUp) {
				// Upgrade is clickable only when GameLogic reports that this collection can level
				// up.
				if (GameLogic.Instance.CheckCollectionLevelUp (collectionID)) {
					button_LevelUp.interactable = true;
				} else {
					button_LevelUp.interactable = false;
				}
			}
			// ToString("00") pads the ID to two digits, so ID 7 is sent as collection07.
			GAStats.Instance.SendEvent ("buttons", "mainmenu", "collection" + collectionID.ToString ("00"));
			go_CollectionBuffLevelUp.SetActive (true);
		}
	}
	/// <summary>
	/// 升级
	/// </summary>
	public void CollectionBuffLevelUp()
	{
		// The analytics event is sent only when the level-up succeeds.
		if (GameLogic.Instance.CollectionLevelUp (mCollectionBuffLevelUpID)) {
			GAStats.Instance.SendEvent ("buttons", "mainmenu", "upCollection" + mCollectionBuffLevelUpID.ToString ("00"));
		}
	}


   /// <summary>
    /// 隐藏出售收藏品界面
    /// </summary>
    void HideSellCollectionItem()
    {
        if (go_SellCollectionItem != null)
        {
            go_SellCollectionItem.SetActive(false);
        }
        mSellCollectionItemID = -1;
    }
	/// <summary>
	/// 隐藏 收藏品Buff升级 
	/// </summary>
	void HideCollectionBuffLevelUp()
	{
		if (go_CollectionBuffLevelUp != null)
		{
			go_CollectionBuffLevelUp.SetActive(false);
		}	
		mCollectionBuffLevelUpID = -1;
	}

    public override void OnHide()
    {
        base.OnHide();
        StaticData.currentGameState = StaticData.GameState.GameUI;
    }
}

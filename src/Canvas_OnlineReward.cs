/*
 * Grants one online-play reward and shows it in a popup. ShowReward picks the item sprite, adds
 * the matching item count or currency to the shared game state, and sets the caption. The close
 * button hides the view through ViewMgr. The static Instance is assigned in Awake, so a caller
 * that reaches it before this object has awoken gets null.
 */
using System;
using TDTK;
using UnityEngine;
using UnityEngine.UI;

public class Canvas_OnlineReward : BaseUI
{
    private static Canvas_OnlineReward instance;
    public Button button_Close;
    public Image image_RewardItem;
    public Text text_RewardNum;
    public static Canvas_OnlineReward Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        instance = this;
        if (button_Close!=null)
        {
             button_Close.onClick.AddListener(OnClickClose);
        }
        
    }
    void OnClickClose()
    {
        ViewMgr.Instance.HideView(ObjectName._Canvas_OnlineReward);
    }

    /// <summary>
    /// Each reward type applies its effect and updates the display in the same branch, so showing
    /// the popup is also what pays out the reward. A type outside Level1 to Level8 changes nothing
    /// but still resizes the current sprite.
    /// </summary>
    public void ShowReward(OnlineRewardType type)
    {
        // Without both UI references the method returns before any branch runs, so no reward is
        // granted either.
        if (image_RewardItem == null || text_RewardNum == null)
        {
            return;
        }
        
            if (type == OnlineRewardType.Level1)
            {
                image_RewardItem.sprite = Resources.Load<Sprite>("UI/Item/Item_Push");
                StaticData.movePanelCount +=2;
                Canvas_GameUI.Instance.showDaoJuCount(2);
                text_RewardNum.text = string.Format("Get [{0}]  x {1}", "Push", "2");
            }
            else if (type == OnlineRewardType.Level2)
            {
                image_RewardItem.sprite = Resources.Load<Sprite>("UI/Item/Item_Wall");
                StaticData.boardCount +=2;
                Canvas_GameUI.Instance.showDaoJuCount(1);
                text_RewardNum.text = string.Format("Get [{0}]  x {1}", "Wall", "2");
            }
            else if (type == OnlineRewardType.Level3)
            {
                image_RewardItem.sprite = Resources.Load<Sprite>("UI/Item/Item_Coin");
                // The first argument is 0 for the coin rewards and 1 for the magic-coin reward in
                // Level7, matching the captions.
                CalculateTotalCoin.addMagicOrCoin(0, 50);
                text_RewardNum.text = string.Format("Get [{0}]  x {1}", "Coin", "50");

            }
            else if (type == OnlineRewardType.Level4)
            {
                image_RewardItem.sprite = Resources.Load<Sprite>("UI/Item/Item_Coin");
                CalculateTotalCoin.addMagicOrCoin(0, 100);
                text_RewardNum.text = string.Format("Get [{0}]  x {1}", "Coin", "100");

            }
            else if (type == OnlineRewardType.Level5)
            {
                image_RewardItem.sprite = Resources.Load<Sprite>("UI/Item/Item_Coin");
                CalculateTotalCoin.addMagicOrCoin(0, 200);
                text_RewardNum.text = string.Format("Get [{0}]  x {1}", "Coin", "200");
            }
            else if (type == OnlineRewardType.Level6)
            {
                image_RewardItem.sprite = Resources.Load<Sprite>("UI/Item/Item_Coin");
                CalculateTotalCoin.addMagicOrCoin(0, 300);
                text_RewardNum.text = string.Format("Get [{0}]  x {1}", "Coin", "300");
            }
            else if (type == OnlineRewardType.Level7)
            {
                image_RewardItem.sprite = Resources.Load<Sprite>("UI/Item/Item_MagicCoin");
                CalculateTotalCoin.addMagicOrCoin(1, 200);
                text_RewardNum.text = string.Format("Get [{0}]  x {1}", "MagicCoin", "200");
            }
            else if (type == OnlineRewardType.Level8)
            {
                image_RewardItem.sprite = Resources.Load<Sprite>("UI/Item/Item_Coin");
                // The int overload of Random.Range excludes its upper bound, so the amount is 50
                // to 199, and the caption shows the same number that is credited.
                int reward = UnityEngine.Random.Range(50, 200);
                CalculateTotalCoin.addMagicOrCoin(0, (short)reward);
                text_RewardNum.text = string.Format("Get [{0}]  x {1}", "Coin", reward);
            }
            // Runs for every type, so the image takes the pixel size of whatever sprite it now
            // holds.
            image_RewardItem.SetNativeSize();       
    }
}

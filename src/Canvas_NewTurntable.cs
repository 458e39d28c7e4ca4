/*
 * Runs a prize wheel panel: a roll press spends one stored spin, asks GameLogic for a reward, and
 * spins the wheel image with iTween to an angle inside that reward's slice. When the tween ends,
 * ShowReward fills the reward popup, and closing that popup grants the item and unlocks the wheel.
 * mRewardTurntableInfo and mIsRoll carry the pending reward across these three steps, so a new
 * roll cannot start until the reward is claimed. Coin, magic coin and spin counts on the panel are
 * read from StaticData and refreshed after each change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Canvas_NewTurntable : BaseUI
{
    private static Canvas_NewTurntable mInstance;

    public Button button_Roll;
    public Button button_Close;
    public Button button_CloseReward;
    public Button button_CloseTips;

    public Transform image_Turntable;
    public GameObject go_Reward;

    public GameObject go_Tips;

    public Text text_RewardName;
    public Text text_Coin;
    public Text text_MagicCoin;
    public Text text_Turntable;

    public Image image_Reward;

    /// <summary>
    /// Reward drawn by the current roll. It is set in OnClickRoll, read by ShowReward, and cleared
    /// only after OnClickCloseShowReward has granted it.
    /// </summary>
    private TurntableInfo mRewardTurntableInfo;

    /// <summary>
    /// True from the start of a spin until the reward popup is closed, and blocks further rolls
    /// meanwhile.
    /// </summary>
    private bool mIsRoll = false;

    /// <summary>
    /// 获取实例.
    /// </summary>
    /// <value>The instance.</value>
    public static Canvas_NewTurntable Instance
    {
        get { return mInstance; }
    }

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        // Each listener is attached only if its button is assigned, so a panel that lacks a button
        // still initialises.
        if (button_Roll != null)
        {
            button_Roll.onClick.AddListener(OnClickRoll);
        }

        if (button_Close != null)
        {
            button_Close.onClick.AddListener(OnClickClose);
        }

        if (button_CloseReward != null)
        {
            button_CloseReward.onClick.AddListener(OnClickCloseShowReward);
        }

        if (button_CloseTips != null)
        {
            button_CloseTips.onClick.AddListener(OnClickCloseTips);
        }
    }

    /// <summary>
    /// 自动唤醒激活游戏物体则做.
    /// </summary>
    private void OnEnable()
    {
        // A pending reward keeps its popup visible when the panel is re-enabled, so a reward drawn
        // before the panel was hidden can still be claimed. The tips popup is reset every time.
        if (go_Reward != null && mRewardTurntableInfo == null)
        {
            go_Reward.SetActive(false);
        }

        if (go_Tips != null)
        {
            go_Tips.SetActive(false);
        }

        UpdateAllCoin();
    }

    /// <summary>
    /// Raises the click roll event.
    /// </summary>
    private void OnClickRoll()
    {
        if (image_Turntable == null)
        {
            return;
        }

        // Ignores presses while a spin or its unclaimed reward is in progress.
        if (mIsRoll)
        {
            return;
        }

        // With no spins left, the tips popup is shown instead of rolling.
        if (StaticData.turntableCount <= 0)
        {
            if (go_Tips != null)
            {
                go_Tips.SetActive(true);
            }

            return;
        }

        // The spin is spent and saved under the key turntableCount before the reward is drawn.
        --StaticData.turntableCount;
        SaveData.Instance._saveData_one("turntableCount", StaticData.turntableCount);
        UpdateAllCoin();

        TurntableInfo rewardInfo = GameLogic.Instance.RandomTurntable();
        // On a null draw the roll ends here with mIsRoll still false, so the button stays usable.
        if (rewardInfo == null)
        {
            return;
        }

        mIsRoll = true;
        mRewardTurntableInfo = rewardInfo;
        // A random angle inside the reward's slice makes the wheel stop at a different spot within
        // that prize each time.
        float offsetPos = UnityEngine.Random.Range(rewardInfo.minPos, rewardInfo.maxPos);
        Debug.Log("abc_"+rewardInfo.index + "_" + rewardInfo.minPos + "_" + rewardInfo.maxPos);
        Hashtable _hash = new Hashtable();
        _hash.Add("easeType", iTween.EaseType.easeOutQuint);
        // RotateTo targets an absolute angle of nine full backward turns plus the offset. For
        // example, offset 45 gives z = -3240 + 45 = -3195, which rests where 45 degrees does.
        _hash.Add("rotation", new Vector3(0f, 0f, (-360f * 9) + offsetPos));
        _hash.Add("Time", 6f);
        // When the 6 second ease-out ends, iTween calls ShowReward by name on this gameObject, so
        // renaming that private method breaks the callback.
        _hash.Add("oncomplete", "ShowReward");
        _hash.Add("oncompletetarget", gameObject);
        iTween.RotateTo(image_Turntable.gameObject, _hash);
    }

   
    /// <summary>
    /// Builds the reward popup from mRewardTurntableInfo. The sprite comes through GameLogic and
    /// ResourceManager. The label uses the AwardType enum name for ids below 1000, or the
    /// collection item name for ids above 1000. An id of exactly 1000 matches neither branch and
    /// leaves the label unchanged.
    /// </summary>
    private void ShowReward()
    {
        if (mRewardTurntableInfo != null && go_Reward != null && text_RewardName != null && image_Reward != null)
        {
            string spriteName = GameLogic.Instance.GetItemImageNameByID(mRewardTurntableInfo.itemID);
            image_Reward.sprite = ResourceManager.Load<Sprite>(ResourceType.ItemSprite, spriteName);

            if (mRewardTurntableInfo.itemID < 1000)
            {
                string itemName = ((ExchangeAward.AwardType)mRewardTurntableInfo.itemID).ToString();
                text_RewardName.text = itemName + " X " + mRewardTurntableInfo.itemCount;
            }

            if (mRewardTurntableInfo.itemID > 1000)
            {
                string itemName = GameLogic.Instance.GetCollectionItemInfoByID(mRewardTurntableInfo.itemID).itemName;
                text_RewardName.text = itemName + " X " + mRewardTurntableInfo.itemCount;
            }

            go_Reward.SetActive(true);
        }
    }

    /// <summary>
    /// Raises the click close event.
    /// </summary>
    private void OnClickCloseShowReward()
    {
        // Grants the pending reward when its popup closes. GameLogic.GetItemType sorts ids below
        // 1000 into coins (channel 0), magic coins (channel 1) or an ExchangeAward display. Ids
        // above 1000 go to GameLogic.ThrowCollectionItem.
        if (go_Reward != null)
        {
            go_Reward.SetActive(false);

            if (mRewardTurntableInfo.itemID < 1000)
            {
                if (GameLogic.GetItemType((ExchangeAward.AwardType)mRewardTurntableInfo.itemID) == ItemType.Coin)
                {
                    CalculateTotalCoin.addMagicOrCoin(0, mRewardTurntableInfo.itemCount);
                }
                else if (GameLogic.GetItemType((ExchangeAward.AwardType)mRewardTurntableInfo.itemID) == ItemType.MagicCoin)
                {
                    CalculateTotalCoin.addMagicOrCoin(1, mRewardTurntableInfo.itemCount);
                }
                else
                {
                    ExchangeAward.Instance.showAward(mRewardTurntableInfo.itemID, mRewardTurntableInfo.itemCount);
                }
            }

            if (mRewardTurntableInfo.itemID > 1000)
            {
                GameLogic.Instance.ThrowCollectionItem(mRewardTurntableInfo.itemID, mRewardTurntableInfo.itemCount);
            }

            UpdateAllCoin();
            // Clearing both fields re-enables OnClickRoll and lets OnEnable hide the popup next
            // time.
            mRewardTurntableInfo = null;
            mIsRoll = false;
        }
    }

    /// <summary>
    /// Raises the click close event.
    /// </summary>
    private void OnClickClose()
    {
        Hide();
    }


    /// <summary>
    /// Raises the click close event.
    /// </summary>
    private void OnClickCloseTips()
    {
        if (go_Tips != null)
        {
            go_Tips.SetActive(false);
        }
    }

    /// <summary>
    /// 更新金币.
    /// </summary>
    private void UpdateAllCoin()
    {
        // Refreshes the coin, magic coin and spin labels from StaticData. Nothing is written
        // unless both coin labels exist.
        if (text_Coin != null && text_MagicCoin != null)
        {
            text_Coin.text = string.Format("{0}", StaticData.currentTotalCoins);
            text_MagicCoin.text = string.Format("{0}", StaticData.currentTotalMagicCoin);
            text_Turntable.text = string.Format("{0}", StaticData.turntableCount);
        }
    }
    public override void OnHide()
    {

        // Returns the game to the main UI state once the panel is hidden.
        base.OnHide();
        StaticData.currentGameState = StaticData.GameState.GameUI;

    }
}

/*
 * Runs the in-game HUD canvas. In Awake it finds child objects by name, wires button listeners,
 * loads the saved coin, magic-coin and prop counts into StaticData, and shows them as digit
 * sprites. The click handlers check StaticData flags such as isBreak and the player level, spend a
 * prop, call singletons such as Board, PlayerAnimator and MissionManager, and refresh the display;
 * refreshing also writes the value back to SaveData. Switching the double mode takes two steps:
 * ChangeDoubleState freezes time and shows a confirm panel with a pending mode, then Yes or No
 * resumes time and applies or clears that mode. Popups listed in _tips can be checked with
 * HasTipsShow and closed together with HideTips.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;

/// <summary>
/// Other scripts reach this HUD through the static Instance, which Awake sets; the nested listener
/// class at the end is the no-op callback handed to ViewMgr.ShowView.
/// </summary>
public class Canvas_GameUI : BaseUI
{   
    /// <summary>
    /// Looks the Animator up on the parent of the online reward button on every read, with no
    /// caching; it returns null when the button field is not assigned in the Inspector.
    /// </summary>
    public Animator animator_OnlienReward
    {
        get
        {
            if(button_OnlienReward != null)
                return button_OnlienReward.gameObject.transform.parent.gameObject.GetComponent<Animator>();
            return null;
        }
    }

    public Button button_OnlienReward;
    public Image image_Guide;
    public Text text_OnlienTime;
    public Text text_OnlienTime_RecoverCoin;
    public Image image_ChangeDouble;
    public Image image_CoinState;
    public Image image_MagicState;
    public Image image_ChangDoubleButton;
    public Image image_CurDoubleType;
    public Image image_CurDoubleState;
    public Button button_OpenDouble;
    public Button button_OpenCollection;
    public Animator anim_OpenDouble;
    public Button button_DoubleNormal;
    public Button button_Double1;
    public Button button_Double2;
    public Button button_Double3;
    public Image image_WallState;
    public Image image_PushState;
    public Button button_ChangeDoubleYes;
    public Button button_ChangeDoubleNo;
    public GameObject Tips_ChangeDouble;

    public GameObject Tips_exitGame;

    public GameObject go_Tips;
    public Text text_Tips;

    public GameObject Canvas_Shop;
    public Button button_BuyItem1;
    public Button button_BuyItem2;
    public Button button_BuyItem3;
    public Button button_BuyItem4;
    public Button button_BuyItem5;
    public Button button_BuyItem6;
    public Button button_ShopCancel;

    /// <summary>
    /// The mode waiting for confirmation. ChangeDoubleState sets it and OnClickChangeDoubleYes
    /// consumes it. While it is None, Yes only restores Time.timeScale and applies nothing.
    /// </summary>
    private DoubleType mWaitChangeDoubleType = DoubleType.None;

    private Button btn_packsackOpen;

    private Button btn_quit;

    private Button btn_board;
    private Image board_num;
    private Button btn_basket;
    private Image basket_num;
    private Button btn_MovePanel;
    private Image movePanel_num;

    private Button btn_packsackCloase;

    private Transform _coinNumber = null;
    /// <summary>
    /// Digit slots for the coin counter: the children of _coinNumber in sibling order, collected
    /// once in Awake and overwritten by CommonUtil.ChangeNumberToSprite on each refresh.
    /// </summary>
    private List<Transform> _coinNumberTrans = new List<Transform>();

    private Transform _magicCoinNumber = null;
    /// <summary>
    /// Digit slots for the magic-coin counter, filled the same way from the children of
    /// _magicCoinNumber.
    /// </summary>
    private List<Transform> _magicCoinNumberTrans = new List<Transform>();

    private Transform _packscack;

    private Button btn_coin;

    private Animator mAnima;

    private Animator setting_Anim;
    private Button btn_setting;
    private Button btn_sound;
    private Button btn_shake;
    private Button btn_help;
    private Image img_sound;
    private Image img_shake;
    private Transform setting_trans;

    private Transform _xiaoguo_trans;
    private Transform _xiaoguo_1;
    private Transform _xiaoguo_2;
    private Transform _xiaoguo_3;
    private Transform _xiaoguo_bg;

    public Button btn_newslots;
    public Button button_shake;

	public Button button_mission;

    //游戏内部字符串
    private string[] mFindGameobjectNames = new string[]
    {
        ObjectName.ui_coinNmmber,
        ObjectName.ui_magicCoinNumber,
        ObjectName.ui_packsack_BG,
        ObjectName.ui_packsackOpen_Btn,
        ObjectName.ui_quit_Btn,
        ObjectName.ui_setting_Btn,
        ObjectName.ui_setting_Bg,
        "xiaoguo",
        "xiaoguo_bg"
    };

    /// <summary>
    /// Names searched for only under the packsack transform. The Awake loop matches entries by
    /// array position, so reordering this array changes which field receives which button.
    /// </summary>
    private string[] mFindGameobjectNames1 = new string[]
    {
        ObjectName.ui_packsackClose_Btn,
        ObjectName.ui_movePanel_Btn,
        ObjectName.ui_basket_Btn,
        ObjectName.ui_board_Btn,
        ObjectName.ui_Coin_Btn
    };

    /// <summary>
    /// Names searched for only under the settings background. As with the other arrays, each
    /// entry's position decides which of btn_sound, btn_shake or btn_help it fills.
    /// </summary>
    private string[] mFindGameobjectNames2 = new string[]
    {
        ObjectName.ui_sound_Btn,
        ObjectName.ui_Shake_Btn,
        ObjectName.ui_Help_Btn
    };

    /// <summary>
    /// Assigned partway through Awake. If a second instance runs Awake, it replaces the first one
    /// here.
    /// </summary>
    private static Canvas_GameUI mInstance = null;
    public static Canvas_GameUI Instance { get { return mInstance; } }

    /// <summary>
    /// Open/closed flag for the double-mode panel: 0 is closed and 1 is open.
    /// OnClickOpenDoubleButton flips it in step with the Animator bool and the button sprite.
    /// </summary>
    private int mLastAnim = 0;

	public Sprite shakeGray;
	public Sprite shakeNormal;
	public Image shakeExp;

	public Image missionIcon;
	public Sprite missionNoReward;
	public Sprite missionHasReward;

	/// <summary>
	/// OnGUI can run several times per frame, so the mission icon is re-picked from
	/// MissionManager.CanBeReward continuously and needs no event to refresh it.
	/// </summary>
	private void OnGUI()
	{
		if (MissionManager.Instance.CanBeReward())
		{
			missionIcon.sprite = missionHasReward;
		}
		else
		{
			missionIcon.sprite = missionNoReward;
		}
	}

    private Transform dayLoginRewardUI;

    /// <summary>
    /// Popups that HasTipsShow and HideTips treat as one group. Awake adds each popup only when it
    /// is found or assigned, so a missing popup is simply left out of both checks.
    /// </summary>
    private List<GameObject> _tips = new List<GameObject>();

    private Transform _daliyMissionUI;

    /// <summary>
    /// Start runs after Awake, so dayLoginRewardUI has already been found and hidden. It is shown
    /// again only when DayRewardManager reports a non-negative index for today.
    /// </summary>
    private void Start()
    {
        int todayIndex = DayRewardManager.inst.GetTodayIndex();
        if (todayIndex >= 0)
        {
            if(dayLoginRewardUI != null)
                dayLoginRewardUI.gameObject.SetActive(true);
        }

        OnUpdatePlayerLevel();
    }

    /// <summary>
    /// Shows the new-slots button once the player's level reaches the first entry of
    /// slotPlayerLevels. For example, with a first entry of 5, level 4 hides the button and level 5
    /// shows it; Start calls this, and it can be called again from outside.
    /// </summary>
    public void OnUpdatePlayerLevel()
    {
        if (StaticData.myPlayer.level >= RewardManager.inst.slotPlayerLevels[0])
            btn_newslots.gameObject.SetActive(true);
        else
            btn_newslots.gameObject.SetActive(false);
    }

    /// <summary>
    /// The order here matters: the prop counts are loaded into StaticData before the prop buttons
    /// are found, because showDaoJuCount reads those counts and saves them straight back.
    /// </summary>
    private void Awake()
    {

        if (PlayerManager.Instance)
            PlayerManager.Instance.GetOnlineRewardData();

        // The saved prop counts are narrowed to short when loaded into StaticData, while
        // turntableCount is assigned without a cast.
        StaticData.basketCount = (short)SaveData.Instance.getData("basketCount");
        StaticData.boardCount = (short)SaveData.Instance.getData("boardCount");
        StaticData.movePanelCount = (short)SaveData.Instance.getData("movePanelCount");

        StaticData.turntableCount = SaveData.Instance.getData("turntableCount");

        // Transform.Find searches by path under this canvas. When the child is absent, the field
        // stays null and the popup is neither hidden nor added to _tips.
        dayLoginRewardUI = this.transform.Find("DayLoginReward");
        if (dayLoginRewardUI != null)
        {
            dayLoginRewardUI.gameObject.SetActive(false);
            _tips.Add(dayLoginRewardUI.gameObject);
        }

        _daliyMissionUI = this.transform.Find("Canvas_Mission");
        if (_daliyMissionUI != null)
        {
            _daliyMissionUI.gameObject.SetActive(false);
            _tips.Add(_daliyMissionUI.gameObject);
        }

        if(Tips_exitGame != null)
        {
            Tips_exitGame.SetActive(false);
            _tips.Add(Tips_exitGame);
        }

        mInstance = this;

        // The HUD's own Animator; the packsack open/close handlers drive it through its "isOpen"
        // bool.
        mAnima = CachedGameObject.GetComponent<Animator>();

        List<Transform> childList = new List<Transform>();

        // childList is filled from the name list, and the loop then stores each returned transform
        // in a field by exact name match. If two objects share a name, the later one in the list
        // wins.
        CommonUtil.GetTransformInChild(new List<string>(mFindGameobjectNames), CachedTransform,ref childList);
        for (int i = 0; i < childList.Count; ++i)
        {
            // CompareTo returns 0 only for equal strings, so each branch acts as an equality test
            // against the array entry at the same position.
            if (childList[i].name.CompareTo(mFindGameobjectNames[0]) == 0)
            {
                _coinNumber = childList[i];
            }
            else if (childList[i].name.CompareTo(mFindGameobjectNames[1]) == 0)
            {
                _magicCoinNumber = childList[i];
            }
            else if (childList[i].name.CompareTo(mFindGameobjectNames[2]) == 0)
            {
                _packscack = childList[i];
            }
            else if (childList[i].name.CompareTo(mFindGameobjectNames[3]) == 0)
            {
                btn_packsackOpen = childList[i].GetComponent<Button>();
            }
            else if (childList[i].name.CompareTo(mFindGameobjectNames[4]) == 0)
            {
                btn_quit = childList[i].GetComponent<Button>();
            }
            else if (childList[i].name.CompareTo(mFindGameobjectNames[5]) == 0)
            {
                btn_setting = childList[i].GetComponent<Button>();
            }
            else if (childList[i].name.CompareTo(mFindGameobjectNames[6]) == 0)
            {
                setting_trans = childList[i];
            }
            else if (childList[i].name.CompareTo(mFindGameobjectNames[7]) == 0)
            {
                _xiaoguo_trans = childList[i];
            }
            else if (childList[i].name.CompareTo(mFindGameobjectNames[8]) == 0)
            {
                _xiaoguo_bg = childList[i];
            }
        }

        // Each listener below is added only when its button was found, so an object missing from
        // the scene leaves that control inactive instead of stopping Awake.
        if (btn_packsackOpen)
        {
            btn_packsackOpen.onClick.AddListener(OnClickKpacksackOpen);
        }

        if (btn_quit)
        {
            btn_quit.onClick.AddListener(OnClickQuit);
        }

        // The sound, shake and help buttons are searched for only inside the settings background.
        // If that background is not found, the three stay null and their listeners are skipped.
        if (setting_trans)
        {
            childList = new List<Transform>();
            CommonUtil.GetTransformInChild(new List<string>(mFindGameobjectNames2), setting_trans,ref childList);
            for (int i = 0; i < childList.Count; ++i)
            {
                if (childList[i].name.CompareTo(mFindGameobjectNames2[0]) == 0)
                {
                    btn_sound = childList[i].GetComponent<Button>();
                }
                else if (childList[i].name.CompareTo(mFindGameobjectNames2[1]) == 0)
                {
                    btn_shake = childList[i].GetComponent<Button>();
                }
                else if (childList[i].name.CompareTo(mFindGameobjectNames2[2]) == 0)
                {
                    btn_help = childList[i].GetComponent<Button>();
                }
            }
            // The settings Animator lives on the same background; OnClickSetting and CloseSetting
            // toggle its "isOpen" bool.
            setting_Anim = setting_trans.GetComponent<Animator>();
        }

        if (btn_setting)
        {
            btn_setting.onClick.AddListener(OnClickSetting);
        }

        if (btn_help)
        {
            btn_help.onClick.AddListener(HelpOnClick);
        }

        if (button_shake)
        {
            button_shake.onClick.AddListener(shakeOnClick);
        }

        if (btn_sound)
        {
            img_sound = btn_sound.GetComponent<Image>();
            btn_sound.onClick.AddListener(OnClickSound);
            // PlayerPrefs.GetInt returns 0 for a key that was never saved, so on first run the
            // icon takes the 0 branch.
            if (PlayerPrefs.GetInt("sound") == 0)
            {
                img_sound.sprite = InitResources.Instance.soundSprites[0];      //音效按钮音效打开状态 
            }
            else
            {
                img_sound.sprite = InitResources.Instance.soundSprites[1];//音效按钮音效关闭状态 
            }
        }

        if (btn_shake)
        {
            img_shake = btn_shake.GetComponent<Image>();
            btn_shake.onClick.AddListener(OnClickShake);
            if (PlayerPrefs.GetInt("shake") == 0)
            {
                img_shake.sprite = InitResources.Instance.soundSprites[2];      //声音按钮震动关闭状态
            }
            else
            {
                img_shake.sprite = InitResources.Instance.soundSprites[3];      //声音按钮震动开启状态
            }
        }

        // The prop buttons (board, basket, move panel) and the coin button are found only inside
        // the packsack panel.
        if (_packscack)
        {
            childList = new List<Transform>();
            CommonUtil.GetTransformInChild(new List<string>(mFindGameobjectNames1), _packscack,ref childList);
            for (int i = 0; i < childList.Count; ++i)
            {
                if (childList[i].name.CompareTo(mFindGameobjectNames1[0]) == 0)
                {
                    btn_packsackCloase = childList[i].GetComponent<Button>();
                }
                else if (childList[i].name.CompareTo(mFindGameobjectNames1[1]) == 0)
                {
                    btn_MovePanel = childList[i].GetComponent<Button>();
                }
                else if (childList[i].name.CompareTo(mFindGameobjectNames1[2]) == 0)
                {
                    btn_basket = childList[i].GetComponent<Button>();
                }
                else if (childList[i].name.CompareTo(mFindGameobjectNames1[3]) == 0)
                {
                    btn_board = childList[i].GetComponent<Button>();
                }
                else if (childList[i].name.CompareTo(mFindGameobjectNames1[4]) == 0)
                {
                    btn_coin = childList[i].GetComponent<Button>();
                }
            }
        }

        if (btn_packsackCloase)
        {
            btn_packsackCloase.onClick.AddListener(OnClickKpacksackClose);
        }

        if (btn_MovePanel)
        {
            btn_MovePanel.onClick.AddListener(OnClickMovePanel);
            // Each prop button has a child named "num" whose Image shows the count. showDaoJuCount
            // then draws that count and persists it.
            movePanel_num = btn_MovePanel.transform.Find("num").GetComponent<Image>();
            showDaoJuCount(2);
        }

        if (btn_basket)
        {
            btn_basket.onClick.AddListener(OnClickBasket);
            basket_num = btn_basket.transform.Find("num").GetComponent<Image>();
            showDaoJuCount(3);
        }

        if (btn_board)
        {
            btn_board.onClick.AddListener(OnClickBoard);
            board_num = btn_board.transform.Find("num").GetComponent<Image>();
            showDaoJuCount(1);
        }

        if (btn_coin)
        {
            btn_coin.onClick.AddListener(OnClickCoin); 
        }

        if (_coinNumber)
        {
            // Collects the digit slots in child order; the order of the children decides which
            // slot shows which digit.
            for (int i = 0; i < _coinNumber.childCount; ++i)
            {
                _coinNumberTrans.Add(_coinNumber.GetChild(i));
            }
            // The saved total is read and written straight back, then showCoinNumber sets
            // StaticData, saves again and draws the digits.
            StaticData.currentTotalCoins = SaveData.Instance.getData("currentTotalCoins");
            SaveData.Instance._saveData_one("currentTotalCoins", StaticData.currentTotalCoins);
            showCoinNumber(StaticData.currentTotalCoins);
        }

        if (_magicCoinNumber)
        {
            for (int i = 0; i < _magicCoinNumber.childCount; ++i)
            {
                _magicCoinNumberTrans.Add(_magicCoinNumber.GetChild(i));
            }
            // Handles magic coins the same way as coins: load, save back, then show.
            StaticData.currentTotalMagicCoin = SaveData.Instance.getData("currentTotalMagicCoin");
            SaveData.Instance._saveData_one("currentTotalMagicCoin", StaticData.currentTotalMagicCoin);
            showMagicCoinNumber(StaticData.currentTotalMagicCoin);
        }

        if (_xiaoguo_trans)
        {
            // The three effect icons are told apart by the child names "1", "2" and "3", which map
            // to water, fire and wind in the show and hide methods.
            for (int i = 0; i < _xiaoguo_trans.childCount; ++i)
            {
                if (_xiaoguo_trans.GetChild(i).name.CompareTo("1") == 0)
                {
                    _xiaoguo_1 = _xiaoguo_trans.GetChild(i);
                }
                else if (_xiaoguo_trans.GetChild(i).name.CompareTo("2") == 0)
                {
                    _xiaoguo_2 = _xiaoguo_trans.GetChild(i);
                }
                else if (_xiaoguo_trans.GetChild(i).name.CompareTo("3") == 0)
                {
                    _xiaoguo_3 = _xiaoguo_trans.GetChild(i);
                }
            }
            // Schedules hideWater to run 1.5 seconds later, so the icons are only synced to the
            // effect flags after that delay.
            hideXiaoGuoUI();
        }

        // The double-mode listeners are added only when all six of these buttons are assigned.
        if (button_Double1 &&
           button_Double2 &&
           button_Double3 &&
           button_DoubleNormal &&
           button_OpenDouble &&
           button_OpenCollection)
        {
            button_OpenDouble.onClick.AddListener(OnClickOpenDoubleButton);
            button_Double1.onClick.AddListener(OnClickOpenDouble1);
            button_Double2.onClick.AddListener(OnClickOpenDouble2);
            button_Double3.onClick.AddListener(OnClickOpenDouble3);
            button_DoubleNormal.onClick.AddListener(OnClickOpenDoubleNormal);
            button_ChangeDoubleYes.onClick.AddListener(OnClickChangeDoubleYes);
            button_ChangeDoubleNo.onClick.AddListener(OnClickChangeDoubleNo);
            button_OpenCollection.onClick.AddListener(OnClickOpenCollection);
        }

        // The change-double confirm panel starts hidden and joins _tips, so HideTips can close it
        // through OnClickChangeDoubleNo.
        if (Tips_ChangeDouble)
        {
            Tips_ChangeDouble.gameObject.SetActive(false);
            _tips.Add(Tips_ChangeDouble.gameObject);
        }
        // The shop listeners are added only when all six buy buttons and the cancel button are
        // assigned.
        if (button_BuyItem1 &&
            button_BuyItem2 &&
            button_BuyItem3 &&
            button_BuyItem4 &&
            button_BuyItem5 &&
            button_BuyItem6 &&
            button_ShopCancel)
        {
            button_BuyItem1.onClick.AddListener(OnClickBuyItem1);
            button_BuyItem2.onClick.AddListener(OnClickBuyItem2);
            button_BuyItem3.onClick.AddListener(OnClickBuyItem3);
            button_BuyItem4.onClick.AddListener(OnClickBuyItem4);
            button_BuyItem5.onClick.AddListener(OnClickBuyItem5);
            button_BuyItem6.onClick.AddListener(OnClickBuyItem6);
            button_ShopCancel.onClick.AddListener(OnClickCloseShop);
        }

        // The shop starts hidden. HideTips resets the game state when it closes the shop,
        // mirroring OnClickCloseShop.
        if (Canvas_Shop)
        {
            Canvas_Shop.gameObject.SetActive(false);
            _tips.Add(Canvas_Shop);
        }

        // A lock sprite goes on each function whose unlock level has not been reached; otherwise
        // the marker is hidden. OnClickBoard and OnClickMovePanel hide the marker on first use
        // after unlocking.
        if (image_WallState != null && image_PushState != null)
        {
            if (StaticData.myPlayer.level < CommonConfig.OpenWallLevel)
            {
                image_WallState.sprite = ResourceManager.Load<Sprite>(ResourceType.UI, "Spr_Lock");
            }
            else
            {
                image_WallState.gameObject.SetActive(false);
            }

            if (StaticData.myPlayer.level < CommonConfig.OpenPushLevel)
            {
                image_PushState.sprite = ResourceManager.Load<Sprite>(ResourceType.UI, "Spr_Lock");
            }
            else
            {
                image_PushState.gameObject.SetActive(false);
            }
        }

        if (go_Tips != null)
        {
            go_Tips.SetActive(false);
        }
    }

    /// <summary>
    /// Opens the help view through ViewMgr with no callback.
    /// </summary>
    void HelpOnClick()
    {
        ViewMgr.Instance.ShowView(ObjectName._canvas_Help, null, null, true);
    }
	
    /// <summary>
    /// Each tap triggers the platform shake and counts one shake toward missions.
    /// </summary>
    void shakeOnClick()
    {
        ExchangeAward.Instance.shakePlatform();
        MissionManager.Instance.TouchMissionItem(MissionItem.MissionTarget.Shake,1);
    }
    /// <summary>
    /// The button is enabled only when the gauge is strictly above the limit. The fill is gauge /
    /// (num × limit): with limit 100 and num 3, a gauge of 150 gives 150/300 = 0.5 and an enabled
    /// button, while 100 gives about 0.33 and a disabled one.
    /// </summary>
    public void SetShakeButtonState(){
        if (StaticData.shakePowerGauge <= StaticData.shakePowerGaugeLimit)
        {
            button_shake.interactable = false;
            button_shake.gameObject.GetComponent<Image>().sprite = shakeGray;
        }
        else
        {
            button_shake.interactable = true;
            button_shake.gameObject.GetComponent<Image>().sprite = shakeNormal;
        }

        shakeExp.fillAmount = (float)StaticData.shakePowerGauge / (StaticData.shakePowerGaugeNum * StaticData.shakePowerGaugeLimit);
    }

    /// <summary>
    /// The shared background stays visible while at least one of water, fire or wind is active.
    /// </summary>
    public void showXiaoGuoBG()
    {
        if (StaticData.isWater || StaticData.isFire || StaticData.isWind)
        {
            _xiaoguo_bg.gameObject.SetActive(true);
        }
        else
        {
            _xiaoguo_bg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Syncs each effect icon to its flag at once, without the reordering that hideWater does.
    /// </summary>
    public void showXiaoGuoUI()
    {
        _xiaoguo_1.gameObject.SetActive(StaticData.isWater);
        _xiaoguo_2.gameObject.SetActive(StaticData.isFire);
        _xiaoguo_3.gameObject.SetActive(StaticData.isWind);

        showXiaoGuoBG();
    }

    /// <summary>
    /// Called through Invoke by name, so renaming it breaks hideXiaoGuoUI. Each call raises
    /// xiaoguoUIIndex by one and moves every inactive icon to that sibling index before syncing
    /// visibility, which changes the order of the icons among their siblings.
    /// </summary>
    void hideWater()
    {
        StaticData.xiaoguoUIIndex++;
        if (!StaticData.isWater)
        {
            _xiaoguo_1.SetSiblingIndex(StaticData.xiaoguoUIIndex);
        }
        if (!StaticData.isFire)
        {
            _xiaoguo_2.SetSiblingIndex(StaticData.xiaoguoUIIndex);
        }
        if (!StaticData.isWind)
        {
            _xiaoguo_3.SetSiblingIndex(StaticData.xiaoguoUIIndex);
        }
        _xiaoguo_1.gameObject.SetActive(StaticData.isWater);
        _xiaoguo_2.gameObject.SetActive(StaticData.isFire);
        _xiaoguo_3.gameObject.SetActive(StaticData.isWind);

        showXiaoGuoBG();
    }

    /// <summary>
    /// Every call queues a separate hideWater, so two calls within 1.5 seconds run it twice and
    /// raise xiaoguoUIIndex twice.
    /// </summary>
    public void hideXiaoGuoUI()
    {
        Invoke("hideWater", 1.5f);
    }

    /// <summary>
    /// 显示道具数量:1,挡板数量,2,移动挡板,3,篮子
    /// </summary>
    /// <param name="type"></param>
    public void showDaoJuCount(int type)
    {
        // Type 1 is the board. Counts of 10 or more are capped at the last digit sprite: a count
        // of 12 shows numberSprites2[9], and a count of 3 shows numberSprites2[3]. Any type other
        // than 1, 2 or 3 does nothing.
        if (type == 1)
        {
            if (StaticData.boardCount >= 10)
            {
                board_num.sprite = InitResources.Instance.numberSprites2[9];
            }
            else
            {
                board_num.sprite = InitResources.Instance.numberSprites2[StaticData.boardCount];
            }
            // Each refresh also saves the count, so callers that decrement a count rely on this
            // call to persist it.
            SaveData.Instance._saveData_one("boardCount", StaticData.boardCount);
        }
        else if (type == 2)
        {
            if (StaticData.movePanelCount >= 10)
            {
                movePanel_num.sprite = InitResources.Instance.numberSprites2[9];
            }
            else
            {
                movePanel_num.sprite = InitResources.Instance.numberSprites2[StaticData.movePanelCount];
            }
            SaveData.Instance._saveData_one("movePanelCount", StaticData.movePanelCount);
        }
        else if (type == 3)
        {
            if (StaticData.basketCount >= 10)
            {
                basket_num.sprite = InitResources.Instance.numberSprites2[9];
            }
            else
            {
                basket_num.sprite = InitResources.Instance.numberSprites2[StaticData.basketCount];
            }
            SaveData.Instance._saveData_one("basketCount", StaticData.basketCount);
        }
    }

    /// <summary>
    /// Takes the new total rather than a difference: it stores it in StaticData, saves it, then
    /// draws it into the coin digit slots.
    /// </summary>
    public void showCoinNumber(int number)
    {
        StaticData.currentTotalCoins = number;
        SaveData.Instance._saveData_one("currentTotalCoins", StaticData.currentTotalCoins);

        CommonUtil.ChangeNumberToSprite(InitResources.Instance.numberSprites1, _coinNumberTrans, number);
    }

    /// <summary>
    /// Same as showCoinNumber, for the magic-coin total and its digit slots.
    /// </summary>
    public void showMagicCoinNumber(int number)
    {
        StaticData.currentTotalMagicCoin = number;
        SaveData.Instance._saveData_one("currentTotalMagicCoin", StaticData.currentTotalMagicCoin);

        CommonUtil.ChangeNumberToSprite(InitResources.Instance.numberSprites1, _magicCoinNumberTrans, number);
    }

    /// <summary>
    /// The guards run in order: a cooldown (interactable is false), a StaticData.isBreak pause,
    /// then the level gate, which shows a tip instead of acting.
    /// </summary>
    public void OnClickBoard()
    {
        if (!btn_board.interactable)
            return;
        if (StaticData.isBreak)
        {
            return;
        }
        if (StaticData.myPlayer.level < CommonConfig.OpenWallLevel)
        {
            ShowTips("Open this function you need level " + CommonConfig.OpenWallLevel);
            return;
        }
        else
        {
            // On the first use after unlocking, the lock or new marker over the wall button is
            // removed.
            if (image_WallState.gameObject.activeInHierarchy)
            {
                image_WallState.gameObject.SetActive(false);
            }
        }
        // With stock left, this raises the board, spends one, credits the Wall mission, redraws
        // and saves the count, and starts a 2-second cooldown. With no stock, it opens the
        // purchase confirm with tooltipType 1.
        if (StaticData.boardCount > 0)
        {
            Board.Instance.MoveUp();
            StaticData.boardCount--;
            MissionManager.Instance.TouchMissionItem(MissionItem.MissionTarget.Wall, 1);

            showDaoJuCount(1);
            PlayerAnimator.Instance.playAttack(17);

            // WaitForSeconds uses scaled time, so while Time.timeScale is 0 (the change-double
            // confirm) the cooldown does not progress.
            _coolDownBtn(btn_board, 2);
            GAStats.Instance.SendEvent("buttons",  "game",  "wall");
        }
        else
        {
            StaticData.tooltipType = 1;
            StaticData.daoJuType = 1;
            ViewMgr.Instance.ShowView(ObjectName._canvas_tooltip_confirm, null, new LoadCanvasMainOptionsCallback(), true);

            PlayerAnimator.Instance.playAnger();
        }
    }
    //金币按钮
    public void OnClickCoin()
    {
        //弹出商店
        StaticData.currentGameState = StaticData.GameState.Shop;
        // Opening the shop sets the Shop game state. OnClickCloseShop or HideTips set it back to
        // GameUI.
        Canvas_Shop.gameObject.SetActive(true);
    }

    private void OnClickBasket()
    {
        if (StaticData.isBreak)
        {
            return;
        }
        // Basket time adds up: two taps add 30 seconds. This button has no interactable check or
        // cooldown, unlike the board and the move panel.
        if (StaticData.basketCount > 0)
        {
            StaticData.basketCount--;
            showDaoJuCount(3);
            StaticData.basketTime += 15f;
            StaticData.isBasketScale = true;
            PlayerAnimator.Instance.playAttack(19);
            AudioManager.Instance.PlayAudio(20, transform.position, 4f);
            GAStats.Instance.SendEvent("buttons",  "game",  "basket");
        }
        else
        {
            // tooltipType 3 marks the basket in the confirm view opened when stock is zero (1 is
            // the board, 2 the move panel, 5 a shop item).
            StaticData.tooltipType = 3;
            StaticData.daoJuType = 1;
            ViewMgr.Instance.ShowView(ObjectName._canvas_tooltip_confirm, null, new LoadCanvasMainOptionsCallback(), true);

            PlayerAnimator.Instance.playAnger();
        }
    }

    /// <summary>
    /// Opens the new-slots view unless StaticData.isBreak is set.
    /// </summary>
    public void OnClickNewSlots()
    {
        if (StaticData.isBreak)
        {
            return;
        }
        ViewMgr.Instance.ShowView(ObjectName._Canvas_NewSlots,null, new LoadCanvasMainOptionsCallback(), true);
        GAStats.Instance.SendEvent("buttons",  "game",  "newslots");
    }

    /// <summary>
    /// Shows the daily mission canvas found in Awake.
    /// </summary>
    public void OnOpenMissionUI()
    {
        _daliyMissionUI.gameObject.SetActive(true);
    }

    public void OnCloseMissionUI()
    {
        _daliyMissionUI.gameObject.SetActive(false);
    }

    /// <summary>
    /// Claims today's reward through DayRewardManager and then hides the login reward popup.
    /// </summary>
    public void OnTakeDayReward()
    {
        DayRewardManager.inst.TakeTodayReward();
        dayLoginRewardUI.gameObject.SetActive(false);
    }

    //移动挡板
    private void OnClickMovePanel()
    {
        if (!btn_MovePanel.interactable)
            return;
        if (StaticData.isBreak)
        {
            return;
        }

        // The same guard order and unlock handling as OnClickBoard, gated by OpenPushLevel.
        if (StaticData.myPlayer.level < CommonConfig.OpenPushLevel)
        {
            ShowTips("Open this function you need level " + CommonConfig.OpenPushLevel);
            return;
        }
        else
        {
            if (image_PushState.gameObject.activeInHierarchy)
            {
                image_PushState.gameObject.SetActive(false);
            }
        }
        // Each use adds 10 seconds to movePanelTime, sets the longer-panel flag and credits the
        // Push mission, followed by a 2-second cooldown.
        if (StaticData.movePanelCount > 0)
        {
            StaticData.movePanelCount--;
            showDaoJuCount(2);
            StaticData.movePanelTime += 10f;
            StaticData.isMoreMovePanelLength = true;
            MissionManager.Instance.TouchMissionItem(MissionItem.MissionTarget.Push, 1);
            PlayerAnimator.Instance.playAttack(18);
            AudioManager.Instance.PlayAudio(19, transform.position, 100f);
       
             _coolDownBtn(btn_MovePanel, 2);
            GAStats.Instance.SendEvent("buttons",  "game",  "movepanel");
        }
        else
        {
            StaticData.tooltipType = 2;
            StaticData.daoJuType = 1;
            ViewMgr.Instance.ShowView(ObjectName._canvas_tooltip_confirm, null, new LoadCanvasMainOptionsCallback(), true);

            PlayerAnimator.Instance.playAnger();
        }
    }
    //按钮的冷却时间
    void _coolDownBtn(Button button, float seconds){
        button.interactable = false;
        StartCoroutine(_coolDownBtnImpl(button, seconds));
    }
    //冷却效果
    IEnumerator _coolDownBtnImpl(Button button, float seconds){
        // The delay runs on scaled time, so a frozen timeScale holds the button disabled until
        // time resumes.
        yield return new WaitForSeconds(seconds);
        button.interactable = true;
    }

    /// <summary>
    /// 关闭大包
    /// </summary>
    private void OnClickKpacksackClose()
    {
        if (StaticData.isBreak)
        {
            return;
        }
        // Closing also cancels the pending 20-second auto-close. CancelInvoke removes every queued
        // call, including ones queued by repeated opens.
        mAnima.SetBool("isOpen", false);
        CancelInvoke("OnClickKpacksackClose");
    }

    /// <summary>
    /// 打开大包
    /// </summary>
    public void OnClickKpacksackOpen()
    {
        if (StaticData.isBreak)
        {
            return;
        }
        mAnima.SetBool("isOpen", true);
        // The packsack closes by itself 20 seconds after opening. The call is by method name, so
        // the method name must stay in sync.
        Invoke("OnClickKpacksackClose", 20);
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    void OnClickQuit()
    {
        // Skipped while a confirm tooltip is active. Otherwise it shows a full-screen ad, opens
        // the quit message tooltip and records the messagetooltip state.
        if (StaticData.currentGameState != StaticData.GameState.tooltipConfirm)
        {
            AdSdk.Instance.showFullAd("btn_quit",false);
            ViewMgr.Instance.ShowView(ObjectName._canvas_message_tooltip, null, new LoadCanvasMainOptionsCallback(), true);
            StaticData.currentGameState = StaticData.GameState.messagetooltip;

        }

    }

    /// <summary>
    /// Runs 5 seconds after the most recent settings tap and closes the panel only if it is still
    /// open.
    /// </summary>
    void CloseSetting()
    {
        if (setting_Anim.GetBool("isOpen") == true)
            setting_Anim.SetBool("isOpen", false);
    }

    /// <summary>
    /// 设置按钮，动画
    /// </summary>
    void OnClickSetting()
    {
        GAStats.Instance.SendEvent("buttons", "mainmenu",  "setting");
        // Cancelling before invoking restarts the 5-second auto-close on every tap instead of
        // stacking timers.
        CancelInvoke("CloseSetting");
        Invoke("CloseSetting", 5);
        if (setting_Anim.GetBool("isOpen") == true)
            setting_Anim.SetBool("isOpen", false);
        else
            setting_Anim.SetBool("isOpen", true);

        // Re-reads both preferences every time the panel is toggled, so the icons match
        // PlayerPrefs even if it changed elsewhere.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            img_sound.sprite = InitResources.Instance.soundSprites[0];      //音效按钮音效打开状态 
        }
        else
        {
            img_sound.sprite = InitResources.Instance.soundSprites[1];      //音效按钮音效关闭状态 
        }
        if (PlayerPrefs.GetInt("shake") == 0)
        {
            img_shake.sprite = InitResources.Instance.soundSprites[2];      //声音按钮震动关闭状态
        }
        else
        {
            img_shake.sprite = InitResources.Instance.soundSprites[3];      //声音按钮震动开启状态
        }
    }

    void OnClickSound()
    {
        GAStats.Instance.SendEvent("buttons", "setting", "sound");
        // Toggles the stored value between 0 and 1, then reads it back to pick the icon. A missing
        // key reads as 0 and becomes 1 on the first tap.
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            PlayerPrefs.SetInt("sound", 1);

        }
        else
        {
            PlayerPrefs.SetInt("sound", 0);
     
        }
        if (PlayerPrefs.GetInt("sound") == 0)
        {
            img_sound.sprite = InitResources.Instance.soundSprites[0];      //音效按钮音效打开状态 
        }
        else
        {
            img_sound.sprite = InitResources.Instance.soundSprites[1];      //音效按钮音效关闭状态 
        }
    }
    void OnClickShake()
    {
        GAStats.Instance.SendEvent("buttons", "setting", "shake");
        // Toggles "shake" between 0 and 1 and picks the icon the same way as OnClickSound.
        if (PlayerPrefs.GetInt("shake") == 0)
        {
            PlayerPrefs.SetInt("shake", 1);
 
        }
        else
        {
            PlayerPrefs.SetInt("shake", 0);

        }
        if (PlayerPrefs.GetInt("shake") == 0)
        {
            img_shake.sprite = InitResources.Instance.soundSprites[2];      //声音按钮震动关闭状态
        }
        else
        {
            img_shake.sprite = InitResources.Instance.soundSprites[3];      //声音按钮震动开启状态
        }
    }

    /// <summary>
    /// 关闭新手引导
    /// </summary>
    public void CloseGuide()
    {
        // Hides the guide image only when it is assigned and currently active in the hierarchy.
        if (image_Guide != null && image_Guide.gameObject.activeInHierarchy)
            image_Guide.gameObject.SetActive(false);
    }

    public void OnClickOpenDoubleButton()
    {
        // Without the toggle button image it does nothing, even if the Animator is present.
        if (image_ChangDoubleButton == null)
            return;
        if (anim_OpenDouble)
        {
            // Alternates on mLastAnim: 0 opens the panel and shows the close sprite, 1 closes it
            // and shows the open sprite, and each direction sends its own analytics event.
            if (mLastAnim == 0)
            {
                anim_OpenDouble.SetBool("isOpen", true);
                mLastAnim = 1;
                image_ChangDoubleButton.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Btn_CloseModeButton");
                GAStats.Instance.SendEvent("buttons",  "mainmenu",  "clickOpenDouble");
            }
            else if (mLastAnim == 1)
            {
                anim_OpenDouble.SetBool("isOpen", false);
                mLastAnim = 0;
                image_ChangDoubleButton.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Btn_OpenModeButton");
                GAStats.Instance.SendEvent("buttons",  "mainmenu",  "clickCloseDouble");
            }
        }
    }
    /// <summary>
    /// Each mode button asks for the change through ChangeDoubleState and sends an analytics label:
    /// 01 for Normal, 02, 03 and 05 for Double_1, Double_2 and Double_3.
    /// </summary>
    private void OnClickOpenDoubleNormal()
    {
        ChangeDoubleState(DoubleType.Normal);
        GAStats.Instance.SendEvent("buttons",  "mainmenu",  "clickDouble01");
    }
    private void OnClickOpenDouble1()
    {
        ChangeDoubleState(DoubleType.Double_1);
        GAStats.Instance.SendEvent("buttons",  "mainmenu",  "clickDouble02");
    }
    private void OnClickOpenDouble2()
    {
        ChangeDoubleState(DoubleType.Double_2);
        GAStats.Instance.SendEvent("buttons",  "mainmenu",  "clickDouble03");
    }
    private void OnClickOpenDouble3()
    {
        ChangeDoubleState(DoubleType.Double_3);
        GAStats.Instance.SendEvent("buttons",  "mainmenu",  "clickDouble05");
    }
    private void OnClickOpenCollection()
    {
        ViewMgr.Instance.ShowView(ObjectName._Canvas_Collection,null, null, true);
        GAStats.Instance.SendEvent("buttons",  "mainmenu",  "prizes");
    }
    private void OnClickChangeDoubleYes()
    {
        // Time resumes first, so a Yes with nothing pending still unfreezes the game.
        Time.timeScale = 1.0f;
        if (mWaitChangeDoubleType != DoubleType.None)
        {
            if (mWaitChangeDoubleType == DoubleType.Normal)
            {
                GAStats.Instance.SendEvent("buttons",  "clickChangeDouble", "Double01");
            }
            else if (mWaitChangeDoubleType == DoubleType.Double_1)
            {
                GAStats.Instance.SendEvent("buttons",  "clickChangeDouble", "Double02");
            }
            else if (mWaitChangeDoubleType == DoubleType.Double_2)
            {
                GAStats.Instance.SendEvent("buttons",  "clickChangeDouble", "Double03");
            }
            else if (mWaitChangeDoubleType == DoubleType.Double_3)
            {
                GAStats.Instance.SendEvent("buttons",  "clickChangeDouble", "Double05");
            }
            // Applies the pending mode, moves the current-mode marker, hides the confirm, clears
            // the pending value, and lets the panel canvas update its background to the mode
            // GameLogic now reports.
            GameLogic.Instance.ChangeDouble(mWaitChangeDoubleType);
            UpdateCurrentDoubleState();
            Tips_ChangeDouble.SetActive(false);
            mWaitChangeDoubleType = DoubleType.None;

            if (Canvas_Panel.Instance != null)
            {
                Canvas_Panel.Instance.ChangeBGByDoubleType(GameLogic.Instance.CurDoubleType);
            }
        }
    }
    /// <summary>
    /// Cancels: resumes time, drops the pending mode and hides the confirm. HideTips reuses this to
    /// close the confirm panel.
    /// </summary>
    private void OnClickChangeDoubleNo()
    {
        Time.timeScale = 1.0f;
        mWaitChangeDoubleType = DoubleType.None;
        Tips_ChangeDouble.SetActive(false);
    }

    private void ChangeDoubleState(DoubleType type)
    {
        // While the confirm is already showing, further mode taps are ignored, so the pending mode
        // cannot be replaced before Yes or No.
        if (Tips_ChangeDouble.activeInHierarchy)
        {
            return;
        }
        // Previews the requested mode on the confirm panel before the affordability check.
        if (image_ChangeDouble)
        {
            if (type == DoubleType.Double_1)
            {
                image_ChangeDouble.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Spr_DoubleMode");
            }
            else if (type == DoubleType.Double_2)
            {
                image_ChangeDouble.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Spr_TripleMode");
            }
            else if (type == DoubleType.Double_3)
            {
                image_ChangeDouble.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Spr_QuintupleMode");
            }
            else if (type == DoubleType.Normal)
            {
                image_ChangeDouble.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Spr_NormalMode");
            }
        }

        // GameLogic decides whether the switch is allowed. The game is frozen with timeScale 0
        // while the confirm is shown, and only Yes or No restore it.
        ChangeDoubleError check_error = GameLogic.Instance.CheckChangeDouble(type);
        if (button_ChangeDoubleYes)
        {
            Time.timeScale = 0.0f;
            // Choosing the current mode restores time and returns without showing the panel.
            if (check_error == ChangeDoubleError.IsSame)
            {
                Time.timeScale = 1.0f;
                // 请选择其他模式
                return;
            }
            else if (check_error == ChangeDoubleError.None)
            {
                Tips_ChangeDouble.SetActive(true);
                mWaitChangeDoubleType = type;
                SetCoinAndMagicState(ChangeDoubleError.None);
                button_ChangeDoubleYes.interactable = true;
            }
            else if (check_error == ChangeDoubleError.Back)
            {
                // For Back the pending mode becomes Normal whatever mode was tapped, and the coin
                // and magic markers are made invisible.
                Tips_ChangeDouble.SetActive(true);
                mWaitChangeDoubleType = DoubleType.Normal;
                SetCoinAndMagicState(ChangeDoubleError.Back);
                button_ChangeDoubleYes.interactable = true;
            }
            else if (check_error == ChangeDoubleError.CoinNotEnough)
            {
                // When coins, magic or both are short, the panel is still shown with the matching
                // ticks and crosses, but Yes is disabled and nothing is pending.
                Tips_ChangeDouble.SetActive(true);
                mWaitChangeDoubleType = DoubleType.None;
                SetCoinAndMagicState(ChangeDoubleError.CoinNotEnough);
                button_ChangeDoubleYes.interactable = false;
            }
            else if (check_error == ChangeDoubleError.MagicNotEnough)
            {
                Tips_ChangeDouble.SetActive(true);
                mWaitChangeDoubleType = DoubleType.None;
                SetCoinAndMagicState(ChangeDoubleError.MagicNotEnough);
                button_ChangeDoubleYes.interactable = false;
            }
            else if (check_error == ChangeDoubleError.CoinMagicNotEnough)
            {
                Tips_ChangeDouble.SetActive(true);
                mWaitChangeDoubleType = DoubleType.None;
                SetCoinAndMagicState(ChangeDoubleError.CoinMagicNotEnough);
                button_ChangeDoubleYes.interactable = false;
            }
        }
    }
    /// <summary>
    /// Resets both markers to opaque white first, so the transparency set by a previous Back does
    /// not carry into the next check.
    /// </summary>
    private void SetCoinAndMagicState(ChangeDoubleError error)
    {
        if (image_CoinState && image_MagicState)
        {
            image_CoinState.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            image_MagicState.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            if (error == ChangeDoubleError.None)
            {
                image_CoinState.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Tag_Right");
                image_MagicState.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Tag_Right");
            }
            else if (error == ChangeDoubleError.CoinNotEnough)
            {
                image_CoinState.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Tag_Wrong");
                image_MagicState.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Tag_Right");
            }
            else if (error == ChangeDoubleError.MagicNotEnough)
            {
                image_CoinState.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Tag_Right");
                image_MagicState.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Tag_Wrong");
            }
            else if (error == ChangeDoubleError.CoinMagicNotEnough)
            {
                image_CoinState.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Tag_Wrong");
                image_MagicState.sprite = Resources.Load<Sprite>("UI/ChangeMode/" + "Tag_Wrong");
            }
            else if (error == ChangeDoubleError.Back)
            {
                // Back hides both markers by giving them zero alpha, without deactivating them.
                image_CoinState.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
                image_MagicState.color = new Color(0.0f, 0.0f, 0.0f, 0.0f);
            }
        }
    }
    /// <summary>
    /// Moves the single current-mode marker under the button of the mode GameLogic reports and
    /// swaps the marker and title sprites. It does nothing if either image is unassigned.
    /// </summary>
    private void UpdateCurrentDoubleState()
    {
        if (image_CurDoubleState == null || image_CurDoubleType == null)
        {
            return;
        }
        if (GameLogic.Instance.CurDoubleType == DoubleType.Normal)
        {
            // Assigning transform.parent keeps the world position, so localPosition is reset to
            // zero to centre the marker on its new button.
            image_CurDoubleState.gameObject.transform.parent = button_DoubleNormal.gameObject.transform;
            image_CurDoubleState.gameObject.transform.localPosition = Vector3.zero;
            image_CurDoubleState.sprite = ResourceManager.Load<Sprite>(ResourceType.ChangeMode, "Btn_NormalMode_Tag");
            image_CurDoubleType.sprite = ResourceManager.Load<Sprite>(ResourceType.ChangeMode, "Spr_NormalMode_Title");
        }
        else if (GameLogic.Instance.CurDoubleType == DoubleType.Double_1)
        {
            image_CurDoubleState.gameObject.transform.parent = button_Double1.gameObject.transform;
            image_CurDoubleState.gameObject.transform.localPosition = Vector3.zero;
            image_CurDoubleState.sprite = ResourceManager.Load<Sprite>(ResourceType.ChangeMode, "Btn_DoubleMode_Tag");
            image_CurDoubleType.sprite = ResourceManager.Load<Sprite>(ResourceType.ChangeMode, "Spr_DoubleMode_Title");
        }
        else if (GameLogic.Instance.CurDoubleType == DoubleType.Double_2)
        {
            image_CurDoubleState.gameObject.transform.parent = button_Double2.gameObject.transform;
            image_CurDoubleState.gameObject.transform.localPosition = Vector3.zero;
            image_CurDoubleState.sprite = ResourceManager.Load<Sprite>(ResourceType.ChangeMode, "Btn_TripleMode_Tag");
            image_CurDoubleType.sprite = ResourceManager.Load<Sprite>(ResourceType.ChangeMode, "Spr_TripleMode_Title");
        }
        else if (GameLogic.Instance.CurDoubleType == DoubleType.Double_3)
        {
            image_CurDoubleState.gameObject.transform.parent = button_Double3.gameObject.transform;
            image_CurDoubleState.gameObject.transform.localPosition = Vector3.zero;
            image_CurDoubleState.sprite = ResourceManager.Load<Sprite>(ResourceType.ChangeMode, "Btn_QuintupleMode_Tag");
            image_CurDoubleType.sprite = ResourceManager.Load<Sprite>(ResourceType.ChangeMode, "Spr_QuintupleMode_Title");
        }
    }

    //购买按钮
    public void OnClickBuyItem1()
    {
        // The six shop buttons map to item indices 0 to 5 in OnClickBuyItem.
        OnClickBuyItem(0);
    }
    public void OnClickBuyItem2()
    {
        OnClickBuyItem(1);
    }
    public void OnClickBuyItem3()
    {
        OnClickBuyItem(2);
    }
    public void OnClickBuyItem4()
    {
        OnClickBuyItem(3);
    }
    public void OnClickBuyItem5()
    {
        OnClickBuyItem(4);
    }
    public void OnClickBuyItem6()
    {
        OnClickBuyItem(5);
    }

    /// <summary>
    /// 关闭商店界面
    /// </summary>
    public void OnClickCloseShop()
    {
        // Hides the shop and returns the game state to GameUI.
        Canvas_Shop.SetActive(false);
        StaticData.currentGameState = StaticData.GameState.GameUI;

    }


    /// <summary>
    /// tooltipType 5 marks a shop purchase and ShopItemType carries the item index (0–5) for the
    /// confirm view.
    /// </summary>
    private void OnClickBuyItem(int type)
    {
        StaticData.tooltipType = 5;
        StaticData.ShopItemType = type;
        ViewMgr.Instance.ShowView(ObjectName._canvas_tooltip_confirm, null, new LoadCanvasMainOptionsCallback(), true);
        PlayerAnimator.Instance.playAnger();
    }

    /// <summary>
    /// Type 0 puts the "new" sprite on the wall marker and type 1 on the push marker; any other
    /// value is ignored. Only the sprite changes, so a marker already hidden in Awake stays hidden.
    /// </summary>
    public void ChangeFunctionButtonState(int type)
    {
        if (type == 0)
        {
            if (image_WallState != null)
            {
                image_WallState.sprite = ResourceManager.Load<Sprite>(ResourceType.UI, "Spr_New");
            }
        }
        else if (type == 1)
        {
            if (image_PushState != null)
            {
                image_PushState.sprite = ResourceManager.Load<Sprite>(ResourceType.UI, "Spr_New");
            }
        }
    }

    public void ShowTips(string content)
    {
        if (go_Tips != null && text_Tips != null)
        {
            // Killing the running tween first lets a new tip restart cleanly when tips arrive in
            // quick succession.
            HOTween.Kill(go_Tips.transform);
            go_Tips.SetActive(true);
            // The tip appears at half scale, stays for the 1-second delay, then shrinks to zero
            // over 0.01 seconds. It stays active at zero scale instead of being deactivated.
            go_Tips.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            text_Tips.text = content;
            TweenParms params1 = new TweenParms();
            params1.Prop("localScale", Vector3.zero);
            params1.Ease(EaseType.EaseOutCubic);
            params1.Delay(1.0f);
            HOTween.To(go_Tips.transform, 0.01f, params1);
        }
    }

    //返回退出UI
    public void ShowExitUI()
    {
        // Shows the exit confirmation, which is one of the popups registered in _tips.
        Tips_exitGame.SetActive(true);
    }
    public void HideExitUI()
    {
        Tips_exitGame.SetActive(false);
    }
    /// <summary>
    /// Uses activeSelf, so the result reflects only the panel's own flag, not whether its parents
    /// are active.
    /// </summary>
    public bool IsExitUIShow()
    {
        return Tips_exitGame.activeSelf;
    }

    public void OnExitYes()
    {
        // Gets the current Android activity through the UnityPlayer Java class and calls its Java
        // method "quitSelf". AndroidJavaClass is an Android-only interop call.
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("quitSelf");
    }
    public void OnExitNo()
    {
      // Hides the exit panel through the static Instance rather than this object.
      Instance.HideExitUI();
    }

    /// <summary>
    /// True as soon as any registered popup has its own active flag set.
    /// </summary>
    public bool HasTipsShow()
    {
        for (int i = 0, count = _tips.Count; i < count; ++i)
        {
            if (_tips[i].activeSelf)
                return true;
        }

        return false;
    }

    /// <summary>
    /// Closes every registered popup that is open. Closing the shop resets the game state, and
    /// closing the change-double confirm goes through OnClickChangeDoubleNo so time resumes and the
    /// pending mode is cleared.
    /// </summary>
    public void HideTips()
    {
        for (int i = 0, count = _tips.Count; i < count; ++i)
        {
            if (_tips[i].activeSelf)
            {
                _tips[i].SetActive(false);
                if(_tips[i] == Canvas_Shop)
                {
                    StaticData.currentGameState = StaticData.GameState.GameUI;
                }
                else if (_tips[i] == Tips_ChangeDouble)
                {
                    OnClickChangeDoubleNo();
                }
            }
        }
    }

    /// <summary>
    /// A listener whose Failure and Succeed are both empty; the handlers pass it to
    /// ViewMgr.ShowView and react to neither outcome.
    /// </summary>
    public class LoadCanvasMainOptionsCallback : ViewMgr.IShowViewListener
    {
        public void Failure()
        {
        }

        public void Succeed(BaseUI view)
        {
        }
    }
}

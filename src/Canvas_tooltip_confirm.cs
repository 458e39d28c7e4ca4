/*
 * Drives the purchase confirmation dialog. A caller sets StaticData.daoJuType, tooltipType and,
 * for shop packs, ShopItemType before showing it. OnShow then runs _init, which shows either the
 * item with confirm and cancel buttons, or a not-enough-currency message with a single close
 * button. Confirm spends the currency, applies the item's effect, sends an analytics event and
 * resets those fields before hiding, while cancel and the single close button reset them without
 * buying. The game state in StaticData is switched while the dialog is open and set back to GameUI
 * in OnHide.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Canvas_tooltip_confirm : BaseUI
{
    private static Canvas_tooltip_confirm mInstance;
    
    private Transform _tooltip_Bg;
    private Image _daoju;
    private Image _numberBg;
    private Button _btn_confirm;
    private Button _btn_confirm1;
    private Button _btn_cancel;
    private Image _coin_Insufficient;
    public Text _text;    
    /// <summary>
    /// Digit image slots under _numberBg, filled in Awake and drawn by
    /// CommonUtil.ChangeNumberToSprite.
    /// </summary>
    private List<Transform> number_trans = new List<Transform>();
    /// <summary>
    /// Children of the item icon, switched on or off together by HideDaoJu_Number.
    /// </summary>
    private List<Transform> daoju_trans = new List<Transform>();  
    private string[] mFindGameobjectNames = { ObjectName._tooltip_tooltip_bg };
    /// <summary>
    /// Awake compares lookup results by index, so the order of these six names must match its if
    /// chain.
    /// </summary>
    private string[] mFindGameobjectNames1 = { ObjectName._tooltip_daoju, ObjectName._tooltip_numberBg, ObjectName._tooltip_btn_confirm, ObjectName._tooltip_btn_confirm1, ObjectName._tooltip_btn_cancel, ObjectName._tooltip_Coin_Insufficient };

    /// <summary>
    /// 获取实例.
    /// </summary>
    /// <value>The instance.</value>
    public static Canvas_tooltip_confirm Instance
    {
        get { return mInstance; }
    }
    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        mInstance = this;
        List<Transform> _transforms = new List<Transform>();
        // The controls are looked up only if the background exists; otherwise every control field
        // stays null.
        CommonUtil.GetTransformInChild(new List<string>(mFindGameobjectNames), CachedTransform, ref _transforms);
        for (int i = 0; i < _transforms.Count; ++i)
        {
            if (_transforms[i].name.CompareTo(mFindGameobjectNames[0]) == 0)
            {
                _tooltip_Bg = _transforms[0];
            }
        }
        if (_tooltip_Bg)
        {
            List<Transform> _transforms1 = new List<Transform>();
            CommonUtil.GetTransformInChild(new List<string>(mFindGameobjectNames1), CachedTransform, ref _transforms1);
            for (int i = 0; i < _transforms1.Count; ++i)
            {
                if (_transforms1[i].name.CompareTo(mFindGameobjectNames1[0]) == 0)
                {
                    _daoju = _transforms1[i].GetComponent<Image>();
                }
                else if (_transforms1[i].name.CompareTo(mFindGameobjectNames1[1]) == 0)
                {
                    _numberBg = _transforms1[i].GetComponent<Image>();
                }
                else if (_transforms1[i].name.CompareTo(mFindGameobjectNames1[2]) == 0)
                {
                    _btn_confirm = _transforms1[i].GetComponent<Button>();
                }
                else if (_transforms1[i].name.CompareTo(mFindGameobjectNames1[3]) == 0)
                {
                    _btn_confirm1 = _transforms1[i].GetComponent<Button>();
                }
                else if (_transforms1[i].name.CompareTo(mFindGameobjectNames1[4]) == 0)
                {
                    _btn_cancel = _transforms1[i].GetComponent<Button>();
                }
                else if (_transforms1[i].name.CompareTo(mFindGameobjectNames1[5]) == 0)
                {
                    _coin_Insufficient = _transforms1[i].GetComponent<Image>();
                }
            }
            if (_btn_cancel)
            {
                _btn_cancel.onClick.AddListener(OnClickCancel);
            }
            if (_btn_confirm)
            {
                _btn_confirm.onClick.AddListener(OnClickConfirm);
            }
            if (_btn_confirm1)
            {
                _btn_confirm1.onClick.AddListener(OnClickConfirm1);
            }
           
            if (_numberBg)
            {                
                // Every child of _numberBg is kept, in hierarchy order, as a digit slot.
                for (int i = 0; i < _numberBg.transform.childCount; i++)
                {
                    number_trans.Add(_numberBg.transform.GetChild(i));
                }
            }
        }
        if (_daoju)
        {            
            for (int i = 0; i < _daoju.transform.childCount; i++)
            {
                daoju_trans.Add(_daoju.transform.GetChild(i));
            }
            // The item icon starts hidden until _init chooses what to show.
            _daoju.enabled = false;
        }
       
    }

    /// <summary>
    /// Close button for the not-enough-currency view. It closes through ViewMgr and plays the anger
    /// animation without buying, and it leaves ShopItemType as it was.
    /// </summary>
    private void OnClickConfirm1()
    {
        ViewMgr.Instance.HideView(ObjectName._canvas_tooltip_confirm);
        PlayerAnimator.Instance._playAnger();
        StaticData.daoJuType = 0;
        StaticData.tooltipType = 0;
    }
    /// <summary>
    /// Completes a purchase for the current tooltipType. The dialog switches to a result view
    /// first, then the cost and effect are applied, the selection fields are reset and the dialog
    /// hides.
    /// </summary>
    private void OnClickConfirm()
    {
        StaticData.currentGameState = StaticData.GameState.tooltipConfirm;
        HideDaoJu_Number(false);
        _daoju.enabled = false;
        _numberBg.gameObject.SetActive(false);
        // The result view reuses the message image with tooltipMsgs[3], the same sprite _init
        // shows for a shop-pack shortfall.
        _coin_Insufficient.enabled = true;
        _btn_cancel.gameObject.SetActive(false);
        _btn_confirm.gameObject.SetActive(false);
        _btn_confirm1.gameObject.SetActive(true);
        _coin_Insufficient.sprite = InitResources.Instance.tooltipMsgs[3];
        // Types 1 to 3 each cost 20 magic coins (channel 1), the same amount _init checked before
        // enabling confirm.
        if (StaticData.tooltipType == 1)
        {
            CalculateTotalCoin.addMagicOrCoin(1, -20);
            Canvas_GameUI.Instance.showMagicCoinNumber(StaticData.currentTotalMagicCoin);
            Board.Instance.MoveUp();
            GAStats.Instance.SendEvent("Buy", "Buyclick", "buyWallEd");
            PlayerAnimator.Instance.playAttack(17);//购买
        }
        else if (StaticData.tooltipType == 2)
        {
            CalculateTotalCoin.addMagicOrCoin(1, -20);
            Canvas_GameUI.Instance.showMagicCoinNumber(StaticData.currentTotalMagicCoin);                    
            StaticData.isMoreMovePanelLength = true;
            // Each purchase adds 10 to the remaining time, so repeated purchases stack.
            StaticData.movePanelTime += 10f;
            PlayerAnimator.Instance.playAttack(18);//向下推墙
            GAStats.Instance.SendEvent("Buy", "Buyclick", "buyPushEd");
            AudioManager.Instance.PlayAudio(19, transform.position, 100f);
            
        }
        else if (StaticData.tooltipType == 3)
        {
            CalculateTotalCoin.addMagicOrCoin(1, -20);
            Canvas_GameUI.Instance.showMagicCoinNumber(StaticData.currentTotalMagicCoin);  
            // Adds 15 to basketTime and turns on the scaling flag; repeated purchases stack.
            StaticData.basketTime += 15f;
            StaticData.isBasketScale = true;
            PlayerAnimator.Instance.playAttack(19);//增加篮筐
            AudioManager.Instance.PlayAudio(20, transform.position, 4f);
        }
        else if (StaticData.tooltipType == 4)
        {
            // Exchange of 200 coins (channel 0) for 10 magic coins (channel 1), matching the 200
            // threshold in _init.
            CalculateTotalCoin.addMagicOrCoin(0, -200);
            CalculateTotalCoin.addMagicOrCoin(1, 10);
            GAStats.Instance.SendEvent("Buy", "Buyclick", "buyMagicCoinEd");
        }
        else if (StaticData.tooltipType == 5)
        {
            // The price and amount come from CommonConfig arrays at ShopItemType and are cast to
            // short. For example, a price of 500 is passed as -500.
            CalculateTotalCoin.addMagicOrCoin(0, (short)(-CommonConfig.ShopItemSellingprice[StaticData.ShopItemType]));
            CalculateTotalCoin.addMagicOrCoin(1, (short)CommonConfig.ShopItemSellNumber[StaticData.ShopItemType]);
            // Each pack index from 0 to 5 sends its own analytics label; any other index sends
            // none.
            if (StaticData.ShopItemType == 0)
            {
                GAStats.Instance.SendEvent("Buy", "Buyclick", "buyMagicCoinEd001");
            }
            if (StaticData.ShopItemType == 1)
            {
                GAStats.Instance.SendEvent("Buy", "Buyclick", "buyMagicCoinEd010");
            }
            if (StaticData.ShopItemType == 2)
            {
                GAStats.Instance.SendEvent("Buy", "Buyclick", "buyMagicCoinEd020");
            }
            if (StaticData.ShopItemType == 3)
            {
                GAStats.Instance.SendEvent("Buy", "Buyclick", "buyMagicCoinEd050");
            }
            if (StaticData.ShopItemType == 4)
            {
                GAStats.Instance.SendEvent("Buy", "Buyclick", "buyMagicCoinEd100");
            }
            if (StaticData.ShopItemType == 5)
            {
                GAStats.Instance.SendEvent("Buy", "Buyclick", "buyMagicCoinEd200");
            }
        }
        // After this reset, the next _init falls through every branch unless a caller sets the
        // fields again.
        StaticData.daoJuType = 0;
        StaticData.tooltipType = 0;
        StaticData.ShopItemType = 0;
        _text.text = CommonConfig.BuyOk;
        Hide();
    }
    private void OnClickCancel()
    {
        ViewMgr.Instance.HideView(ObjectName._canvas_tooltip_confirm);
        StaticData.daoJuType = 0;
        StaticData.tooltipType = 0;
        PlayerAnimator.Instance._playAnger();
    }

    public override void OnInitUI()
    {
        // Starts with every button and the number panel hidden; _init turns on only the ones its
        // case needs.
        _btn_confirm1.gameObject.SetActive(false);
        _btn_cancel.gameObject.SetActive(false);
        _btn_confirm.gameObject.SetActive(false);
        _numberBg.gameObject.SetActive(false);
    }
    public override void OnShow()
    {
        // _init runs before the state change and reads the StaticData fields set by the caller.
        _init();
        StaticData.currentGameState = StaticData.GameState.messagetooltip;
    }
    public override void OnHide()
    {
        // Hides the same controls as OnInitUI, so the next showing starts from a blank layout.
        StaticData.currentGameState = StaticData.GameState.GameUI;
        _btn_confirm1.gameObject.SetActive(false);
        _btn_cancel.gameObject.SetActive(false);
        _btn_confirm.gameObject.SetActive(false);
        _numberBg.gameObject.SetActive(false);
    }

    public override void OnDestroy()
    {
    }
    #region 方法
    private void HideDaoJu_Number(bool isHide)
    {
        // The argument goes straight to SetActive, so true shows the icon's children and false
        // hides them.
        for (int i = 0; i < daoju_trans.Count; i++)
        {
            daoju_trans[i].gameObject.SetActive(isHide);
        }
    }
    public void _init() 
    {
        // Chooses the layout from StaticData. daoJuType 1 is a magic-coin item needing at least 20
        // magic coins, and daoJuType 2 is the coin exchange needing 200 coins. Otherwise,
        // tooltipType 5 is a shop pack priced by CommonConfig.ShopItemSellingprice. Failing the
        // check shows a tooltipMsgs message with only the close button.
        if (StaticData.daoJuType == 1)
        {
            if (StaticData.currentTotalMagicCoin >= 20)
            {
                if (StaticData.tooltipType == 1)
                {
                    _daoju.enabled = true;
                    HideDaoJu_Number(false);
                    _btn_cancel.gameObject.SetActive(true);
                    _btn_confirm.gameObject.SetActive(true);
                    _coin_Insufficient.enabled = false;
                    _daoju.sprite = InitResources.Instance.daojuSprites[0];
                    _text.text = CommonConfig.BuyWall;
                }
                else if (StaticData.tooltipType == 2)
                {
                    _daoju.enabled = true;
                    HideDaoJu_Number(false);
                    _btn_cancel.gameObject.SetActive(true);
                    _btn_confirm.gameObject.SetActive(true);
                    _coin_Insufficient.enabled = false;
                    _daoju.sprite = InitResources.Instance.daojuSprites[1];
                    _text.text = CommonConfig.BuyPush;
                }
                else if (StaticData.tooltipType == 3)
                {
                    _daoju.enabled = true;
                    HideDaoJu_Number(false);
                    _coin_Insufficient.enabled = false;
                    _btn_cancel.gameObject.SetActive(true);
                    _btn_confirm.gameObject.SetActive(true);
                    _daoju.sprite = InitResources.Instance.daojuSprites[2];
                    // This type sets no text and instead renders the value 20 into the digit
                    // slots.
                    CommonUtil.ChangeNumberToSprite(InitResources.Instance.numberSprites6, number_trans, 20L);
                }
            }
            else
            {
                HideDaoJu_Number(false);
                _daoju.enabled = false;
                _coin_Insufficient.enabled = true;
                _btn_confirm1.gameObject.SetActive(true);
                _coin_Insufficient.sprite = InitResources.Instance.tooltipMsgs[0];
                _text.text = CommonConfig.Need;
            }
        }
        else if (StaticData.daoJuType == 2)
        {
            if (StaticData.currentTotalCoins >= 200)
            {
                // Under daoJuType 2, only tooltipType 4 fills the layout; any other type leaves
                // the buttons hidden.
                if (StaticData.tooltipType == 4)
                {
                    _daoju.enabled = true;
                    // Unlike the other cases, this one shows the icon's children.
                    HideDaoJu_Number(true);
                    _btn_cancel.gameObject.SetActive(true);
                    _btn_confirm.gameObject.SetActive(true);
                    _coin_Insufficient.enabled = false;
                    _daoju.sprite = InitResources.Instance.daojuSprites[3];
                    _text.text = CommonConfig.BuyMagic;
                }
            }
            else
            {
                HideDaoJu_Number(false);
                _daoju.enabled = false;
                _coin_Insufficient.enabled = true;
                _btn_confirm1.gameObject.SetActive(true);
                _coin_Insufficient.sprite = InitResources.Instance.tooltipMsgs[2];
                _text.text = CommonConfig.MagicNeed;
            }
        }
        else if (StaticData.tooltipType == 5)
        {
            if (StaticData.currentTotalCoins >= CommonConfig.ShopItemSellingprice[StaticData.ShopItemType])
            {
                _daoju.enabled = true;
                HideDaoJu_Number(false);
                _btn_cancel.gameObject.SetActive(true);
                _btn_confirm.gameObject.SetActive(true);
                _coin_Insufficient.enabled = false;
                _daoju.sprite = InitResources.Instance.daojuSprites[3];
                // For example, price 500 and amount 10 give "500Coins for 10 Special Coins."
                _text.text = CommonConfig.ShopItemSellingprice[StaticData.ShopItemType].ToString() + "Coins for " + CommonConfig.ShopItemSellNumber[StaticData.ShopItemType].ToString() + " Special Coins.";
            }
            else
            {
                HideDaoJu_Number(false);
                _daoju.enabled = false;
                _coin_Insufficient.enabled = true;
                _btn_confirm1.gameObject.SetActive(true);
                _coin_Insufficient.sprite = InitResources.Instance.tooltipMsgs[3];              
                _text.text = "Out of Coins";
            }
        }
    }
    #endregion
}

/// <summary>
/// Names of the game's views, prefabs, children and tags, each the name of the object it finds.
/// </summary>
public class ObjectName
{
    // tags
    public const string CoinTag = "gold";
    /// <summary>
    /// Tags must match the tags set on the objects. MyPool counts objects tagged MagicCoinTag in
    /// StaticData.currentMagicCoinCount, adding one when it hands an object out and subtracting one
    /// when it is returned.
    /// </summary>
    public const string MagicCoinTag = "magicCoin";

    // prefabs
    public const string Coin_1 = "Coin_1";
    /// <summary>
    /// When one of these prefab names is passed to MyPool.GetObject, it loads from Resources as
    /// "Prefabs/" + name, such as "Prefabs/Coin_2". The pooled object is also renamed to it.
    /// </summary>
    public const string Coin_2 = "Coin_2";
    public const string Coin_3 = "Coin_3";
    public const string Coin_5 = "Coin_5";
    public const string Coin_10 = "Coin_10";
    /// <summary>
    /// MyPool counts these as magic coins only if the prefab carries the MagicCoinTag tag.
    /// </summary>
    public const string MagicCoin_1 = "MagicCoin_1";
    public const string MagicCoin_2 = "MagicCoin_2";
    public const string MagicCoin_3 = "MagicCoin_3";
    public const string MagicCoin_5 = "MagicCoin_5";
    public const string MagicCoin_10 = "MagicCoin_10";
    public const string MagicCoin_15 = "MagicCoin_15";
    /// <summary>
    /// Lookups use the value, not the constant's name: _Cake1 holds "Cake_1".
    /// </summary>
    public const string _Cake1 = "Cake_1";
    public const string _Cake2 = "Cake_2";
    public const string _Cake3 = "Cake_3";
    public const string _Cake4 = "Cake_4";
    public const string _Cake5 = "Cake_5";
    public const string _daoJu_meteorolite = "meteorolite";
    public const string _daoJu_Inhale = "Inhale";
    /// <summary>
    /// Used by GameLogic.ShowBackCoinEffect through the pool.
    /// </summary>
    public const string _BackCoinEffect = "BackCoinEffect";
    public const string _ThankYouReward = "ThankYouReward";

    // views
    public const string _Canvas_Loading = "_Canvas_Loading";
    /// <summary>
    /// View names passed to ViewMgr.ShowView, as PlayerManager does with _Canvas_OnlineReward and
    /// _Canvas_OnlineRewardHelp.
    /// </summary>
    public const string _Canvas_Panel = "_Canvas_Panel";
    public const string _canvas_BG = "_canvas_BG";
    public const string _Canvas_ChouJiang = "_Canvas_ChouJiang";
    public const string _Canvas_GameUI = "_Canvas_GameUI";
    public const string _Canvas_Turntable = "_Canvas_Turntable";
    public const string _Canvas_Collection = "_Canvas_Collection";
    public const string _Canvas_NewSlots = "_Canvas_NewSlots";
    public const string _Canvas_OnlineReward = "_Canvas_OnlineReward";
    public const string _Canvas_OnlineRewardHelp = "_Canvas_OnlineRewardHelp";
    public const string _canvas_Help = "_canvas_Help";
    public const string _canvas_LaBa = "_canvas_LaBa";
    public const string _canvas_message_tooltip = "_canvas_message_tooltip";
    public const string _canvas_tooltip_confirm = "_canvas_tooltip_confirm";

    // children of _canvas_tooltip_confirm
    public const string _tooltip_tooltip_bg = "tooltip_bg";
    /// <summary>
    /// Child names are matched against GameObject names, so the value is what counts:
    /// _tooltip_daoju finds a child called "daoju".
    /// </summary>
    public const string _tooltip_daoju = "daoju";
    public const string _tooltip_numberBg = "numberBg";
    public const string _tooltip_btn_confirm = "btn_confirm";
    public const string _tooltip_btn_confirm1 = "btn_confirm1";
    public const string _tooltip_btn_cancel = "btn_cancel";
    public const string _tooltip_Coin_Insufficient = "Coin_Insufficient";

    // children of _Canvas_GameUI
    public const string ui_coinNmmber = "coinNumber";
    /// <summary>
    /// As with ui_coinNmmber holding "coinNumber", each value must equal the child's name in the
    /// scene.
    /// </summary>
    public const string ui_magicCoinNumber = "magicCoinNumber";
    public const string ui_packsack_BG = "packsack_BG";
    public const string ui_packsackOpen_Btn = "packsackOpen_Btn";
    public const string ui_packsackClose_Btn = "packsackClose_Btn";
    public const string ui_quit_Btn = "quit_Btn";
    public const string ui_setting_Btn = "setting_Btn";
    public const string ui_setting_Bg = "setting_Bg";
    public const string ui_sound_Btn = "sound_Btn";
    public const string ui_Shake_Btn = "shake_Btn";
    public const string ui_Help_Btn = "help_Btn";
    public const string ui_movePanel_Btn = "movePanel_Btn";
    public const string ui_basket_Btn = "basket_Btn";
    public const string ui_board_Btn = "board_Btn";
    public const string ui_Coin_Btn = "coin_Btn";
}

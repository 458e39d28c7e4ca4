/// <summary>
/// Fixed numbers and texts of the game.
/// </summary>
public class CommonConfig
{
    public const int OpenWallLevel = 3;
    public const int OpenPushLevel = 5;

    /// <summary>The shop's six offers: coins asked, special coins given.</summary>
    public static int[] ShopItemSellingprice = { 10, 90, 160, 380, 700, 1300 };
    public static int[] ShopItemSellNumber = { 1, 10, 20, 50, 100, 200 };

    /// <summary>The daily login rewards, by day of the seven-day streak: what is given and how many.</summary>
    public static ExchangeAward.AwardType[] DayRewardTypes = { ExchangeAward.AwardType.Coin1, ExchangeAward.AwardType.Coin1, ExchangeAward.AwardType.MagicCoin1,
        ExchangeAward.AwardType.Wall, ExchangeAward.AwardType.Push, ExchangeAward.AwardType.Basket, ExchangeAward.AwardType.Turntable };
    public static int[] DayRewardCounts = { 10, 20, 3, 1, 1, 1, 3 };

    /// <summary>Chance, in thousandths per point of the back-coin buff, that a lost coin still pays.</summary>
    public const int BackCoinRate = 10;

    /// <summary>Coins and special coins a mode asks for, by DoubleType.</summary>
    public const int Double_1_NeedCoin = 200;
    public const int Double_1_NeedMagic = 10;
    public const int Double_2_NeedCoin = 500;
    public const int Double_2_NeedMagic = 30;
    public const int Double_3_NeedCoin = 1000;
    public const int Double_3_NeedMagic = 50;

    public const string BuyOk = "Done!";
    public const string BuyWall = "Buy a Wall for 20 Special Coins?";
    public const string BuyPush = "Buy a Push for 20 Special Coins?";
    public const string BuyMagic = "Buy 10 Special Coins for 200 Coins?";
    public const string Need = "You need 20 Special Coins.";
    public const string MagicNeed = "You need 200 Coins.";
}

/// <summary>
/// Small numbers the game compares and queues (award kinds, coin counts, prices).
/// </summary>
public class Constant
{
    public const short VALUE_1 = 1;
    public const short VALUE_2 = 2;
    public const short VALUE_3 = 3;
    public const short VALUE_4 = 4;
    public const short VALUE_5 = 5;
    public const short VALUE_10 = 10;
    public const short VALUE_15 = 15;
    public const short VALUE_50 = 50;
    public const short VALUE_100 = 100;
    public const short VALUE_200 = 200;
}

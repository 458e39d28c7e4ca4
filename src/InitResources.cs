/*
 * Loads every sprite array once in Awake, from Resources paths built as a folder prefix plus each
 * name, and publishes the component through a static Instance set there.
 */
using UnityEngine;

/// <summary>
/// The sprites the views index, loaded once at start.
/// </summary>
public class InitResources : MonoBehaviour
{
    /// <summary>
    /// Null until Awake runs.
    /// </summary>
    private static InitResources mInstance;

    public static InitResources Instance
    {
        get { return mInstance; }
    }

    public Sprite[] soundSprites;
    public Sprite[] numberSprites1;
    public Sprite[] numberSprites2;
    public Sprite[] numberSprites6;
    public Sprite[] zhuzhis;
    public Sprite[] xiushis_1;
    public Sprite[] xiushis_2;
    public Sprite[] daojuSprites;
    public Sprite[] tooltipMsgs;

    void Awake()
    {
        mInstance = this;
        // Each array keeps the order of its names: soundSprites[1] is "sound_off", and
        // numberSprites1[7] is the digit 7.
        soundSprites = Load("UI/Setting/", new string[] { "sound_on", "sound_off", "shake_off", "shake_on" });
        numberSprites1 = Load("UI/Number1/", Digits());
        numberSprites2 = Load("UI/Number2/", Digits());
        numberSprites6 = Load("UI/Number6/", Digits());
        // The folder is a prefix, so this loads "UI/BackGround/zhuzhi_1" through
        // "UI/BackGround/zhuzhi_5".
        zhuzhis = Load("UI/BackGround/zhuzhi_", new string[] { "1", "2", "3", "4", "5" });
        xiushis_1 = Load("UI/BackGround/xiushi_1_", new string[] { "1", "2", "3" });
        xiushis_2 = Load("UI/BackGround/xiushi_2_", new string[] { "1", "2", "3" });
        daojuSprites = Load("UI/Item/", new string[] { "Item_Wall", "Item_Push", "Item_Basket", "Item_MagicCoin" });
        tooltipMsgs = Load("UI/Tooltip/", new string[] { "need_magic", "buy_ok", "need_coin", "out_of_coins" });
    }

    private static string[] Digits()
    {
        return new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9" };
    }

    /// <summary>
    /// Resources.Load returns null for a missing sprite, and the null stays in its slot, so indices
    /// still match the name list.
    /// </summary>
    private static Sprite[] Load(string folder, string[] names)
    {
        Sprite[] sprites = new Sprite[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            sprites[i] = Resources.Load<Sprite>(folder + names[i]);
        }
        return sprites;
    }
}

/*
 * Turns an award id and count into effects in the game. Ids over 1000 go to GameLogic as
 * collection items. Wall, Push and Basket raise StaticData stocks and refresh the main view, and
 * turntables are added and saved. The four table items are spawned from the pool, and every other
 * id becomes a coin rain through CreateGold. It also holds the shake gauge, which caught coins
 * fill and shakePlatform spends, and it puts floating coin hints and at most one thank-you button
 * on the main view. Instance is the last object to wake.
 */
using UnityEngine;

/// <summary>
/// Gives awards (coins rain, props, spins, table items, collection items), fills the shake gauge
/// and shakes the table, and shows the thank-you reward.
/// </summary>
public class ExchangeAward : MonoBehaviour
{
    /// <summary>What an award gives; collection items are their ids, over 1000.</summary>
    public enum AwardType
    {
        Coin1 = 1,
        Coin2 = 2,
        Coin3 = 3,
        /// <summary>
        /// The values are ids, not amounts: Coin5 is 4 and Coin10 is 5.
        /// </summary>
        Coin5 = 4,
        Coin10 = 5,
        MagicCoin1 = 6,
        MagicCoin10 = 7,
        Wall = 8,
        Push = 9,
        Basket = 10,
        Turntable = 11,
        Cake = 12,
        Pebble = 13,
        Meteorolite = 14,
        Inhale = 15
    }

    private static ExchangeAward mInstance;

    public static ExchangeAward Instance
    {
        get { return mInstance; }
    }

    private GameObject mThankYouReward;

    void Awake()
    {
        mInstance = this;
    }

    public void showAward(int type, int count)
    {
        // Collection item ids bypass the enum entirely.
        if (type > 1000)
        {
            GameLogic.Instance.ThrowCollectionItem(type, count);
            return;
        }
        AwardType award = (AwardType)type;
        switch (award)
        {
            case AwardType.Wall:
                // The count is cast to short and added to the stock; the number passed to
                // showDaoJuCount (1 wall, 2 push, 3 basket) selects the count to redraw.
                StaticData.boardCount += (short)count;
                Canvas_GameUI.Instance.showDaoJuCount(1);
                break;
            case AwardType.Push:
                StaticData.movePanelCount += (short)count;
                Canvas_GameUI.Instance.showDaoJuCount(2);
                break;
            case AwardType.Basket:
                StaticData.basketCount += (short)count;
                Canvas_GameUI.Instance.showDaoJuCount(3);
                break;
            case AwardType.Turntable:
                StaticData.turntableCount += count;
                // Turntables are saved at once, while the three props above are only updated in
                // memory here.
                SaveData.Instance._saveData_one("turntableCount", StaticData.turntableCount);
                break;
            case AwardType.Cake:
            case AwardType.Pebble:
            case AwardType.Meteorolite:
            case AwardType.Inhale:
                for (int i = 0; i < count; i++)
                {
                    // Each item spawns at a random point with x from -2 to 2, y from 4 to 6 and z
                    // from 1 to 1.5.
                    MyPool.GetObject(TableItemName(award), new Basket.LoadCallback(new Vector3(Random.Range(-2f, 2f), Random.Range(4f, 6f), Random.Range(1f, 1.5f))));
                }
                break;
            default:
                // Reached by the coin and special-coin awards and by any value not listed above,
                // such as 0.
                CreateGold.Instance.CreateManyCoin(award, count);
                break;
        }
    }

    private static string TableItemName(AwardType type)
    {
        switch (type)
        {
            case AwardType.Cake:
                // Random.Range with ints excludes the maximum, giving Cake_1 to Cake_5 and
                // Pebble_1 to Pebble_3.
                return "Cake_" + Random.Range(1, 6);
            case AwardType.Pebble:
                return "Pebble_" + Random.Range(1, 4);
            case AwardType.Meteorolite:
                return ObjectName._daoJu_meteorolite;
            default:
                return ObjectName._daoJu_Inhale;
        }
    }

    /// <summary>A caught coin fills the shake gauge by one, up to its top.</summary>
    public void GetCount(GameObject go)
    {
        // The cap is shakePowerGaugeNum shares of shakePowerGaugeLimit each, so 3 shares of 10
        // stop filling at 30.
        if (StaticData.shakePowerGauge < StaticData.shakePowerGaugeNum * StaticData.shakePowerGaugeLimit)
        {
            StaticData.shakePowerGauge++;
        }
        if (Canvas_GameUI.Instance != null)
        {
            Canvas_GameUI.Instance.SetShakeButtonState();
        }
    }

    /// <summary>Shows the coins a lost coin still paid, floating up from the main view.</summary>
    public void SetGoldNumber(int number)
    {
        if (Canvas_GameUI.Instance == null)
        {
            return;
        }
        // Parented with worldPositionStays false so the hint keeps its UI layout; its AutoHide
        // removes it after a second.
        GameObject hint = Instantiate(Resources.Load<GameObject>("Prefabs/CoinHint"));
        hint.transform.SetParent(Canvas_GameUI.Instance.transform, false);
        hint.GetComponent<AutoHide>().Initialize(number);
        hint.GetComponent<AutoHide>().IsMove = true;
    }

    public void ShowSlotEffect()
    {
        AudioManager.Instance.PlayAudio(14, transform.position, 0.2f);
    }

    /// <summary>Uses one share of the shake gauge to shake the table.</summary>
    public void shakePlatform()
    {
        // The gauge must hold more than one full share: with a share of 10, a gauge of 10 refuses,
        // while 11 shakes and leaves 1.
        if (StaticData.shakePowerGauge <= StaticData.shakePowerGaugeLimit)
        {
            return;
        }
        StaticData.shakePowerGauge -= StaticData.shakePowerGaugeLimit;
        foreach (string tag in SaveData.TableTags)
        {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag))
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                if (rb != null && !rb.isKinematic)
                {
                    // Each loose table object gets a small random push that always has an upward
                    // part of 0.5 to 1.
                    rb.AddForce(new Vector3(Random.Range(-1f, 1f), Random.Range(0.5f, 1f), Random.Range(-1f, 1f)));
                }
            }
        }
        if (PlayerPrefs.GetInt("shake") == 1)
        {
            Handheld.Vibrate();
        }
        Canvas_GameUI.Instance.SetShakeButtonState();
    }

    /// <summary>Puts a "tap me" button on the main view, unless one is there.</summary>
    public void ShowThankYouReward()
    {
        // Once the button's object is destroyed, Unity's null check makes the field compare equal
        // to null, so a new button may be placed.
        if (mThankYouReward != null || Canvas_GameUI.Instance == null || !StaticData.isCanStartGame)
        {
            return;
        }
        mThankYouReward = Instantiate(Resources.Load<GameObject>("Prefabs/" + ObjectName._ThankYouReward));
        mThankYouReward.transform.SetParent(Canvas_GameUI.Instance.transform, false);
        // Random.Range(1, 3) gives type 1 or 2.
        mThankYouReward.GetComponent<GainThankYouReward>().Type = Random.Range(1, 3);
    }
}

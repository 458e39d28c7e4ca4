/*
 * Turns taps on the play area into falling coins and runs the other coin spawns. A tap that passes
 * every guard spends one use from the shared counter and coins from the player's total, then drops
 * a pooled coin at the tap's x position; every 20th tap adds a random item reward and every 100th
 * tap shows a full-screen ad. A repeating 2-second tick refills the counter toward 8, and Update
 * takes one queued spending milestone per frame. The batch methods schedule staggered spawns with
 * Invoke and hold StaticData.isMaxCreate true until a scheduled stop clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreateGold : MonoBehaviour
{
    private static CreateGold mInstance;
    public static CreateGold Instance
    {
        get { return mInstance; }
    }
    /// <summary>
    /// Bit mask of the createPanel layer, built in Start, so the raycast only hits that layer.
    /// </summary>
    private int createPanelMask;
    private Ray ray;
    private RaycastHit hit;
    /// <summary>
    /// Per-instance tap counter that drives the every-20 and every-100 rewards; it is not saved and
    /// restarts at 0 with the object.
    /// </summary>
    private int clickCount = 0;
    private int randomCount = 0;
    public float _heigh = 6.0f;
    public float _posZ = 3.0f;
    /// <summary>
    /// While false, AddGoldCount refills the counter 4 at a time instead of 1, and each successful
    /// tap sets it back to true.
    /// </summary>
    private bool isCDType = true;//true为动，false为不动
    void Start()
    {
        mInstance = this;
        StaticData.currentGoldCount = 8;
        // The first tick runs at once, then one runs every 2 seconds.
        InvokeRepeating("AddGoldCount", 0, 2f);

        createPanelMask = 1 << LayerMask.NameToLayer("createPanel");
    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            create();
        }
        expendGold_award();
    }

    void create()
    {
        if (StaticData.isBreak) return;
        if (Application.targetFrameRate <= 15) return;
        if (StaticData.currentGameState != StaticData.GameState.GameUI) return;
        // The tap cost is the numeric value of CurDoubleType, and with too few coins the tap is
        // ignored before the counter is touched.
        if (StaticData.currentTotalCoins < (short)GameLogic.Instance.CurDoubleType) return;
        if (Canvas_Loading.Instance.gameObject.activeInHierarchy) return;
        if (Time.timeScale == 0) return;
        if (IsTouchUI()) return;
        if (StaticData.currentGoldCount > 0)
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // The hit is stored in the field so that ClickCreate, called below, can place the coin
            // at hit.point; the 100-unit ray reaches only the createPanel layer.
            if (Physics.Raycast(ray, out hit, 100, createPanelMask))
            {
                if (hit.transform.name == "createPanel")
                {
                    isCDType = true;
                    StaticData.currentGoldCount--;
                    Canvas_BG.Instance.showCreateCD();
                    // Deducts the same amount the guard above checked, passed as a negative short.
                    CalculateTotalCoin.returnMagicOrCoin(0, (short)(-1 * (int)GameLogic.Instance.CurDoubleType));
                    StaticData.statisticsExpendGoldTotalCount();
                    ClickCreate();
                }
            }
        }

    }
    void ClickCreate()
    {
        clickCount++;
        // The spawn point takes only x from the hit, while height and depth come from _heigh and
        // _posZ, so every tapped coin starts on the same line.
        MyPool.GetObject("Coin_1", new LoadCallback(new Vector3(hit.point.x, _heigh, _posZ)));
        AudioManager.Instance.PlayAudio(1, new Vector3(hit.point.x, _heigh, _posZ), 0.05f);
        if (GameLogic.Instance)
        {
            GameLogic.Instance.SaveOnlineTime();
        }
        if (Canvas_GameUI.Instance != null)
        {
            Canvas_GameUI.Instance.CloseGuide();
        }
        // Both checks use the same counter, so the 100th tap gets both the item reward and the ad.
        if(clickCount%20==0)
        {
            RewardItemForClick();
        }

        if (clickCount % 100 == 0)
        {
            AdSdk.Instance.showFullAd("CreateGold", false);
        }
    }
    /// <summary>
    /// 道具
    /// </summary>
    /// <param name="itemtype">获得的道具类型</param>
    /// <param name="count">获得的数量</param>
    void RewardItem(int itemtype, int count)
    {
    }

    /// <summary>
    /// 随机一个游戏道具,每20次奖励
    /// </summary>
    void RewardItemForClick()
    {
        // The table name follows the tap cost; for example, a CurDoubleType value of 2 gives
        // click_reward2. An unknown name returns null and nothing is awarded.
        string roleStr = "click_reward" + (int)GameLogic.Instance.CurDoubleType;
        RewardInfo r = RewardManager.GetRewardInfoByName(roleStr);
        if (r != null)
        {
            string drop = string.Empty;
            int maxNum = 0;
            r.Sample(ref drop, ref maxNum);
            // Sample writes the item type as text into drop, and int.Parse throws if that text is
            // not numeric.
            int itemType = int.Parse(drop);
            ExchangeAward.Instance.showAward(itemType, maxNum);
        }
    }

    void expendGold_award()
    {
        // Only one entry is handled per frame, so a burst of spending milestones is drained over
        // several frames; values other than the three listed are dropped.
        if (StaticData.expendGoldQueue.Count > 0)
        {
            int cost = StaticData.expendGoldQueue.Dequeue();
            switch (cost)
            {
                case 10://随机掉落
                    RandomCreateGold();
                    break;
                case 150://开启200金币双倍领奖励
                    StaticData.isS_award_cd = true;
                    break;
                case 300://开启600金币领大额度奖励
                    StaticData.isB_award_cd = true;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    ///随机掉落5到9个金币
    /// </summary>
    void RandomCreateGold()
    {

        // Each coin is delayed 0.1 s more than the one before, so 9 coins land over 0.8 s.
        randomCount = Random.Range(5, 10);
        for (int i = 0; i < randomCount; i++)
        {
            Invoke("waiteCreate", i * 0.1f);
        }
    }
    /// <summary>
    /// 收集点击生成
    /// </summary>
    public void CreateCoin_ShouJi(int count)
    {
        StaticData.isMaxCreate = true;
        // Integer division spawns one Coin_10 per full ten. Count 25 gives 2 spawns and a count
        // under 10 gives none, yet the flag is still raised and later cleared.
        for (int i = 0; i < count/10; i++)
        {
            Invoke("NewWaiteCreate", i * 0.09f);
        }
        //等金币生成完毕后定时停止CreateCoin_ShouJi
        Invoke("stopMaxCreate", count*0.07f);
    }

    public void CreateManyCoin(int count)
    {
        StaticData.isMaxCreate = true;
        // The last of count spawns fires at (count-1)×0.09 s and the flag clears at count×0.09 s,
        // one step later; for example, count 10 gives 0.81 s and 0.9 s.
        for (int i = 0; i < count; i++)
        {
            Invoke("waiteCreate", i * 0.09f);
        }
        //等金币生成完毕后定时停止CreateCoin_ShouJi
        Invoke("stopMaxCreate", count * 0.09f);
    }

    public void CreateManyCoin(ExchangeAward.AwardType type, int count)
    {
        StaticData.isMaxCreate = true;
        // Chooses the prefab by award type; a type without a branch spawns nothing but still
        // raises and clears isMaxCreate.
        if (type == ExchangeAward.AwardType.Coin1)
        {
            for (int i = 0; i < count; i++)
            {
                Invoke("WaiteCreateCoin1", i * 0.09f);
            }
        }
        else if (type == ExchangeAward.AwardType.Coin2)
        {
            for (int i = 0; i < count; i++)
            {
                Invoke("WaiteCreateCoin2", i * 0.09f);
            }
        }
        else if (type == ExchangeAward.AwardType.Coin3)
        {
            for (int i = 0; i < count; i++)
            {
                Invoke("WaiteCreateCoin3", i * 0.09f);
            }
        }
        else if (type == ExchangeAward.AwardType.Coin5)
        {
            for (int i = 0; i < count; i++)
            {
                Invoke("WaiteCreateCoin5", i * 0.09f);
            }
        }
        else if (type == ExchangeAward.AwardType.Coin10)
        {
            for (int i = 0; i < count; i++)
            {
                Invoke("WaiteCreateCoin10", i * 0.09f);
            }
        }
        else if (type == ExchangeAward.AwardType.MagicCoin1)
        {
            for (int i = 0; i < count; i++)
            {
                Invoke("WaiteCreateMagicCoin1", i * 0.09f);
            }
        }
        else if (type == ExchangeAward.AwardType.MagicCoin10)
        {
            for (int i = 0; i < count; i++)
            {
                Invoke("WaiteCreateMagicCoin10", i * 0.09f);
            }
        }
       
        //等金币生成完毕后定时停止CreateCoin_ShouJi
        Invoke("stopMaxCreate", count * 0.09f);
    }

    /// <summary>
    /// Pool callback that places a fetched object. The rigidbody is made kinematic while position
    /// and rotation are set, then released so physics starts from the new pose.
    /// </summary>
    public struct LoadCallback : MyPool.IGetAssetListener
    {
        public Vector3 pos;
        public LoadCallback(Vector3 _pos)
        {
            pos = _pos;
        }
        public void Succeed(GameObject go)
        {
            go.GetComponent<Rigidbody>().isKinematic = true;
            go.SetActive(true);
            go.transform.position = pos;
            go.transform.localEulerAngles = new Vector3(270, 0, 0);
            // Only Coin_1 objects are tracked in the shared list, and DestroyGoldPanel removes
            // them again when they enter its trigger.
            if (go.name.Equals("Coin_1"))
            {
                StaticData.currentToltalCoinList.Add(go);
            }
            go.GetComponent<Rigidbody>().isKinematic = false;
            // 播放金币声音
            AudioManager.Instance.PlayAudio(2, go.transform.position, 0.5f);
        }

        /// <summary>
        /// A failed fetch is ignored, so that coin is simply not spawned.
        /// </summary>
        public void Failure()
        {

        }
    }
    
    /// <summary>
    /// 生成金币后定时关闭 
    /// </summary>
    private void stopMaxCreate()
    {
        StaticData.isMaxCreate = false;
    }
    private void waiteCreate()
    {
        // x and y use the float overload, but z uses the int overload with an exclusive maximum,
        // so the depth is always 3 or 4.
        Vector3 pos = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(4.0f, 5.0f), Random.Range(3, 5));
        MyPool.GetObject("Coin_1", new LoadCallback(pos));
    }

    private void NewWaiteCreate()
    {
        Vector3 pos = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(4.0f, 5.0f), Random.Range(3, 5));
        MyPool.GetObject("Coin_10", new LoadCallback(pos));
    }
    private void WaiteCreateCoin1()
    {
        Vector3 pos = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(4.0f, 5.0f), Random.Range(3, 5));
        MyPool.GetObject("Coin_1", new LoadCallback(pos));
    }
    private void WaiteCreateCoin2()
    {
        Vector3 pos = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(4.0f, 5.0f), Random.Range(3, 5));
        MyPool.GetObject("Coin_2", new LoadCallback(pos));
    }
    private void WaiteCreateCoin3()
    {
        Vector3 pos = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(4.0f, 5.0f), Random.Range(3, 5));
        MyPool.GetObject("Coin_3", new LoadCallback(pos));
    }
    private void WaiteCreateCoin5()
    {
        Vector3 pos = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(4.0f, 5.0f), Random.Range(3, 5));
        MyPool.GetObject("Coin_5", new LoadCallback(pos));
    }
    private void WaiteCreateCoin10()
    {
        Vector3 pos = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(4.0f, 5.0f), Random.Range(3, 5));
        MyPool.GetObject("Coin_10", new LoadCallback(pos));
    }
    private void WaiteCreateMagicCoin1()
    {
        Vector3 pos = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(4.0f, 5.0f), Random.Range(3, 5));
        MyPool.GetObject("MagicCoin_1", new LoadCallback(pos));
    }
    private void WaiteCreateMagicCoin10()
    {
        Vector3 pos = new Vector3(Random.Range(-2.5f, 2.5f), Random.Range(4.0f, 5.0f), Random.Range(3, 5));
        MyPool.GetObject("MagicCoin_10", new LoadCallback(pos));
    }
    /// <summary>
    /// 每2秒判定增加GoldCount
    /// </summary>
    void AddGoldCount()
    {
        // Trace from empty: at 0 the mode flips to the burst refill and the tick adds 4, then the
        // next tick adds 4 more to reach 8, where the cap applies. While the flag is true, each
        // tick adds 1 until the counter reaches 8.
        if (StaticData.currentGoldCount == 0) {
            isCDType = false;
        }
        //CD时间达到
        if (StaticData.currentGoldCount == 8)
        {
            isCDType = true;
        }
        // A tap between ticks sets the flag back to true, which switches the refill to 1 per tick.
        if (isCDType == false)
        {
            StaticData.currentGoldCount = StaticData.currentGoldCount + 4;
            Canvas_BG.Instance.showCreateCD();
        }
        if (StaticData.currentGoldCount < 8&&isCDType==true)
        {
            StaticData.currentGoldCount++;
            Canvas_BG.Instance.showCreateCD();
        }
        // Clamps any overshoot from the +4 step; this is the only refresh that checks
        // Canvas_BG.Instance for null.
        if (StaticData.currentGoldCount >= 8)
        {
            StaticData.currentGoldCount = 8;
            if (Canvas_BG.Instance)
            {
                Canvas_BG.Instance.showCreateCD();
            }
        }
    }
    /// <summary>
    /// 判断是否点击到UI
    /// </summary>
    public bool IsTouchUI()
    {
        // Only a single touch in its Began phase is checked. With no touch, as on mouse input, or
        // with several touches, the method returns false.
        if (Input.touchCount == 1)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
                {
                    return true;
                }
            }
        }
        return false;
    }
}

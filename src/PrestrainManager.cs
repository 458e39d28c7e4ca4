/*
 * Warms the object pool at startup by fetching coins, magic coins and props from MyPool, parking
 * them at a fixed point and returning them shortly after. CreateAll runs on a repeating timer and,
 * while creation is allowed, makes one batch of requests per tick. Coin batches come first, then
 * props, then single Coin_1 objects, followed by a second, larger round at a slower rate.
 * LoadCallback records each successful load in one of three lists, and ClearAll empties those
 * lists back into the pool. Quitting or losing focus saves positions through SaveData.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.GrowUpBase;

/// <summary>
/// 一开始初始化提前预加载到内存的物品
/// </summary>
public class PrestrainManager : MonoBehaviour
{
    int cointType;
    static PrestrainManager mInstance; //PrestrainManager实例引用
    public List<GameObject> coin1List = new List<GameObject>();
    public List<GameObject> coinList = new List<GameObject>();
    public List<GameObject> DaoJuList = new List<GameObject>();
    private bool isTwo;//用来创建第二次的游戏内容
    /// <summary>
    /// These are the tick budgets for the first round, and the second round resets them to 200, 50
    /// and 10 respectively.
    /// </summary>
    private int coin_1Count = 100;//金豆1的数量
    private int coinCount = 30;//钱的个数
    private int daoJuCount = 5; //道具的个数
    float timeStep = 0.05f;
    public static PrestrainManager Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        mInstance = this;
    }

    public void Start()
    {
        InvokeRepeating("CreateAll", 0, timeStep);
    }

    /// <summary>
    /// 物体的创建规则
    /// </summary>
    void CreateAll()
    {

        if (StaticData.isCanCreateObject)
        {
            // Only one branch runs per tick, so the first round takes 30 coin ticks, then 5 prop
            // ticks, then 100 Coin_1 ticks.
            if (coinCount > 0)
            {
                coinCount--;
                CreateObject_Coin();

            }
            else if (daoJuCount > 0)
            {
                daoJuCount--;
                CreateObject_DaoJu();

            }
            else if (coin_1Count > 0)
            {
                if (timeStep != 0.1f)
                {
                    timeStep = 0.1f;
                    CancelInvoke("CreateAll");
                    InvokeRepeating("CreateAll", timeStep, timeStep);
                }
                coin_1Count--;
                CreateObject_Coin_1();
                // Becomes true once the Coin_1 count drops below 90, which is the eleventh request
                // of the first round (100 down to 89).
                if (coin_1Count < 90)
                {
                    StaticData.isCanNext = true;
                }
            }

            // Checked on every tick. When the Coin_1 budget is spent, the timer stops, restarts
            // once with the larger budgets at a 0.5 s interval, and stops for good after the
            // second round.
            if (coin_1Count <= 0)
            {
                CancelInvoke("CreateAll");
                if (!isTwo)
                {
                    coin_1Count = 200;
                    coinCount = 50;
                    daoJuCount = 10;
                    isTwo = true;
                    InvokeRepeating("CreateAll", 0f, 0.5f);
                }
            }
            // Each active tick schedules its own ClearAll two seconds later, so fetched objects go
            // back to the pool in waves.
            Invoke("ClearAll", 2f);
        }
    }
    /// <summary>
    /// 初始化1钱
    /// </summary>
    void CreateObject_Coin_1()
    {

        MyPool.GetObject("Coin_1",
        new PrestrainManager.LoadCallback(1, new Vector3(0f, 0f, 100f)), 1);
    }


    /// <summary>
    /// 创建catch_2中的所有物体
    /// </summary>
    void CreateObject_Coin()
    {
        // Every coin tick requests ten different coin prefabs, each tagged as type 2 and placed at
        // (0, 0, 100).
        MyPool.GetObject("Coin_2",
          new PrestrainManager.LoadCallback(2, new Vector3(0f, 0f, 100f)), 1);
        MyPool.GetObject("Coin_3",
        new PrestrainManager.LoadCallback(2, new Vector3(0f, 0f, 100f)), 1);

        MyPool.GetObject("Coin_5",
        new PrestrainManager.LoadCallback(2, new Vector3(0f, 0f, 100f)), 1);

        MyPool.GetObject("Coin_10",
         new PrestrainManager.LoadCallback(2, new Vector3(0f, 0f, 100f)), 1);

        MyPool.GetObject("MagicCoin_1",
         new PrestrainManager.LoadCallback(2, new Vector3(0f, 0f, 100f)), 1);

        MyPool.GetObject("MagicCoin_2",
         new PrestrainManager.LoadCallback(2, new Vector3(0f, 0f, 100f)), 1);

        MyPool.GetObject("MagicCoin_3",
         new PrestrainManager.LoadCallback(2, new Vector3(0f, 0f, 100f)), 1);

        MyPool.GetObject("MagicCoin_5",
         new PrestrainManager.LoadCallback(2, new Vector3(0f, 0f, 100f)), 1);

        MyPool.GetObject("MagicCoin_10",
        new PrestrainManager.LoadCallback(2, new Vector3(0f, 0f, 100f)), 1);

        MyPool.GetObject("MagicCoin_15",
       new PrestrainManager.LoadCallback(2, new Vector3(0f, 0f, 100f)), 1);
    }


    /// <summary>
    /// 道具的预制
    /// </summary>
    void CreateObject_DaoJu()
    {

        //蛋糕
        MyPool.GetObject(ObjectName._Cake1,
            new PrestrainManager.LoadCallback(3, new Vector3(0f, 0f, 100f)), 1);
        MyPool.GetObject(ObjectName._Cake2,
        new PrestrainManager.LoadCallback(3, new Vector3(0f, 0f, 100f)), 1);
        MyPool.GetObject(ObjectName._Cake3,
        new PrestrainManager.LoadCallback(3, new Vector3(0f, 0f, 100f)), 1);
        MyPool.GetObject(ObjectName._Cake4,
        new PrestrainManager.LoadCallback(3, new Vector3(0f, 0f, 100f)), 1);
        MyPool.GetObject(ObjectName._Cake5,
        new PrestrainManager.LoadCallback(3, new Vector3(0f, 0f, 100f)), 1);

        //水晶
        MyPool.GetObject("Pebble_1",
        new PrestrainManager.LoadCallback(3, new Vector3(0f, 0f, 100f)), 1);
        MyPool.GetObject("Pebble_2",
        new PrestrainManager.LoadCallback(3, new Vector3(0f, 0f, 100f)), 1);
        MyPool.GetObject("Pebble_3",
        new PrestrainManager.LoadCallback(3, new Vector3(0f, 0f, 100f)), 1);

        MyPool.GetObject(ObjectName._daoJu_meteorolite,
            new PrestrainManager.LoadCallback(3, new Vector3(0f, 0f, 100f)), 1);
        MyPool.GetObject(ObjectName._daoJu_Inhale,
           new PrestrainManager.LoadCallback(3, new Vector3(0f, 0f, 100f)), 1);

    }

    /// <summary>
    /// 清除对象
    /// </summary>
    void ClearAll()
    {
        // Walks backwards so that RemoveAt never shifts an entry not yet visited.
        for (int i = coin1List.Count - 1; i >= 0; i--)
        {
            MyPool.ReturnObject(coin1List[i]);
            coin1List.RemoveAt(i);
        }

        for (int i = coinList.Count - 1; i >= 0; i--)
        {
            MyPool.ReturnObject(coinList[i]);
            coinList.RemoveAt(i);
        }

        for (int i = DaoJuList.Count - 1; i >= 0; i--)
        {
            MyPool.ReturnObject(DaoJuList[i]);
            DaoJuList.RemoveAt(i);
        }
    }

    void waiteTime()
    {

        coin1List.Clear();
        coinList.Clear();
        DaoJuList.Clear();


    }

    void OnApplicationQuit() // 即将退出游戏时记录UI状态 
    {
        CancelInvoke();
        SaveData.Instance.PlayerPrefsSavePos();
    }


    void OnApplicationFocus(bool hasFocus)
    {
        if (!hasFocus)
        {
            SaveData.Instance.PlayerPrefsSavePos();
            // Losing focus saves positions and asks ExchangeAward to show the thank-you reward.
            ExchangeAward.Instance.ShowThankYouReward();

        }

    }

    public class LoadCallback : MyPool.IGetAssetListener
    {
        public Vector3 pos;
        public int type;//1:金豆，2：钱，3：道具

        public LoadCallback(int type, Vector3 _pos)
        {
            pos = _pos;
            this.type = type;
        }
        public void Succeed(UnityEngine.GameObject go)
        {
            go.SetActive(true);
            // Types other than 4 expect a Rigidbody, which is made kinematic so the parked object
            // stays where it is placed. Type 4 is neither moved nor listed.
            if (type != 4)
            {
                Rigidbody rb = go.GetComponent<Rigidbody>();
                rb.isKinematic = true;
                go.transform.position = pos;
            }

            // The lists are reached through the static Instance, so Awake must have run before any
            // load succeeds.
            if (type == 1)
            {
                PrestrainManager.Instance.coin1List.Add(go);
            }
            else if (type == 2)
            {
                PrestrainManager.Instance.coinList.Add(go);
            }
            else if (type == 3)
            {
                PrestrainManager.Instance.DaoJuList.Add(go);
            }

        }

        public void Failure()
        {

        }
    }
}

/*
 * Drives the moving basket and turns queued wins into spawned coins, magic coins and award
 * screens. Each FixedUpdate sways the basket, starts at most one queued award animation and runs
 * the widened-basket timer. It also handles at most one entry from StaticData.getMoreGoldQueue.
 * Coins come from MyPool and are placed by LoadCallback, which records every Coin_1 in
 * StaticData.currentToltalCoinList so CreateCoin can later swap one of them for a larger coin. Two
 * cooldown flags in StaticData gate the large rewards and are re-armed by delayed Invoke calls.
 */
using UnityEngine;

public class Basket : MonoBehaviour
{

    private static Basket mInstance;

    public static Basket Instance
    {
        get { return Basket.mInstance; }
    }

    /// <summary>
    /// Prefab names for dropped coins, filled in Start, so Start must run before any spawn; index 0
    /// is Coin_1, which the replacement path in CreateCoin skips.
    /// </summary>
    private string[] CoinNames;

    private string[] MagicCoinNames;
    #region Variables and Tweener


    private Transform m_transform;

    /// <summary>
    /// The award type most recently taken from StaticData.awardAnimaQueue.
    /// </summary>
    private int shakeType;

    /// <summary>
    /// Sign of horizontal travel, +1 or -1, flipped by move at each edge.
    /// </summary>
    private int direction = 1;

    /// <summary>
    /// The basket turns back at x &gt;= offsetX + 0.4 (2.7) and at x &lt;= -offsetX (-2.3), so its
    /// path reaches 0.4 units further on the positive side.
    /// </summary>
    private float offsetX = 2.3f;
    #endregion


    /// <summary>
    /// Seconds before the big reward can be claimed again, 1800 s or 30 minutes; also the first
    /// delay scheduled in Start.
    /// </summary>
    private float _B_award_cd = 1800f;

    /// <summary>
    /// Seconds before the small reward can be claimed again, 600 s or 10 minutes.
    /// </summary>
    private float _S_award_cd = 600f;

    /// <summary>
    /// Interval of the repeating magic-coin drop, 300 s or 5 minutes.
    /// </summary>
    private float _createOneMagicCoin_cd = 300f;


    /// <summary>
    /// 正常状态下的Size
    /// </summary>
    private Vector3 startScale = new Vector3(3.75f, 5f, 3.75f);

    /// <summary>
    /// 增加宽度时的size
    /// </summary>
    private Vector3 addScale = new Vector3(3.75f, 5f, 6f);

    /// <summary>
    /// 正常状态下的pos
    /// </summary>
    private Vector3 startPos = new Vector3(0, 0.6f, -4f);

    /// <summary>
    /// 变化时的位置
    /// </summary>
    private Vector3 changePos = new Vector3(0, -0.8f, -4f);

    private bool isChangePos = true;

    #region Monobehavior
    void Awake()
    {
        Basket.mInstance = this;
    }

    void Start()
    {
        m_transform = this.transform;

        this.CoinNames = new string[] { ObjectName.Coin_1, ObjectName.Coin_2, ObjectName.Coin_3, ObjectName.Coin_5, ObjectName.Coin_10 };
        this.MagicCoinNames = new string[] { ObjectName.MagicCoin_1, ObjectName.MagicCoin_2, ObjectName.MagicCoin_3, ObjectName.MagicCoin_5, ObjectName.MagicCoin_10, ObjectName.MagicCoin_15 };

        // These delayed calls set the cooldown flags true after 600 s and 1800 s, so a large
        // reward waits its full cooldown after the scene starts.
        this.Invoke("S_award_cd", this._S_award_cd);
        this.Invoke("B_award_cd", this._B_award_cd);

        // The first drop comes after 300 s and then every 300 s; CreateOneMagicCoin itself decides
        // whether anything spawns.
        this.InvokeRepeating("CreateOneMagicCoin", this._createOneMagicCoin_cd, this._createOneMagicCoin_cd);
    }

    void FixedUpdate()
    {
        this.move();
        shakeRaward();
        moreWidth();

        // Only one queued entry is handled per physics step, so a burst of entries is paid out
        // over several steps.
        if (StaticData.getMoreGoldQueue.Count > 0)
        {
            this.getCoinOrMagicCoin(StaticData.getMoreGoldQueue.Dequeue());
        }

        // Tops up magic coins on every physics step while none are counted, still subject to
        // CreateOneMagicCoin's guards.
        if (StaticData.currentMagicCoinCount <= 0)
        {
            this.CreateOneMagicCoin();
        }

    }
    #endregion

    private void move()
    {
        // The basket holds still during the first two guide steps.
        if (StaticData.Guide_1 || StaticData.Guide_2)
        {
            return;
        }
        // In FixedUpdate, deltaTime is the fixed step, so the speed is 0.5 units per second; one
        // sweep from -2.3 to 2.7 (5 units) takes about 10 s.
        this.m_transform.position = new Vector3(this.m_transform.position.x + this.direction * Time.deltaTime * 0.5f, this.m_transform.position.y, this.m_transform.position.z);
        if (this.m_transform.position.x >= offsetX + 0.4f)
        {
            this.direction = -1;
        }
        if (this.m_transform.position.x <= -offsetX)
        {
            this.direction = 1;
        }
    }

    /// <summary>
    /// VALUE_3, VALUE_5, VALUE_10 and VALUE_15 each drop one coin through getCoin. VALUE_50 and
    /// VALUE_100 pay a shower only while their cooldown flag is set and are otherwise dropped. Any
    /// other value is ignored.
    /// </summary>
    private void getCoinOrMagicCoin( int type)
    {
        switch (type)
        {
            case Constant.VALUE_3:
                getCoin(Constant.VALUE_3);
                break;

            case Constant.VALUE_5:
                getCoin(Constant.VALUE_5);
                break;
            case Constant.VALUE_10:
                getCoin(Constant.VALUE_10);
                break;
            case Constant.VALUE_15:
                getCoin(Constant.VALUE_15);
                break;
            case Constant.VALUE_50:
                if (StaticData.isS_award_cd)
                {
                    // Clearing the flag and invoking again restarts the 600 s countdown from this
                    // claim; CancelInvoke first leaves only one reset pending.
                    this.CancelInvoke("S_award_cd");
                    StaticData.isS_award_cd = false;
                    CreateGoldAndMagicCoin(Constant.VALUE_5, Constant.VALUE_2);
                    this.Invoke("S_award_cd", this._S_award_cd);
                }
                break;
            case Constant.VALUE_100:
                if (StaticData.isB_award_cd)
                {
                    // Same pattern as the small reward, with the 1800 s cooldown restarted from
                    // this claim.
                    StaticData.isB_award_cd = false;
                    this.CancelInvoke("B_award_cd");
                    CreateGoldAndMagicCoin(Constant.VALUE_10, Constant.VALUE_5);
                    this.Invoke("B_award_cd", this._B_award_cd);
                }
                break;
            default:
                break;
        }
    }

    private void S_award_cd()
    {
        StaticData.isS_award_cd = true;
    }

    private void B_award_cd()
    {
        StaticData.isB_award_cd = true;
    }


    /// <summary>
    /// Each loop iteration schedules its own Invoke, so drops are staggered 0.1 s apart: goldCount
    /// 5 gives spawns at 0, 0.1, 0.2, 0.3 and 0.4 s. The coin and magic-coin loops run side by
    /// side, not one after the other.
    /// </summary>
    void CreateGoldAndMagicCoin(int goldCount, int magicCoin)
    {
        for (int i = 0; i < goldCount; i++)
        {
            this.Invoke("WaiteCreateCoin", i * (0.1F));
        }
        for (int j = 0; j < magicCoin; j++)
        {
            this.Invoke("WaiteCreateMagicCoin", j * (0.1F));
        }
    }

    /// <summary>
    /// Integer Random.Range excludes its maximum, so x is -2 to 1 and y is 4 or 5, while z is a
    /// float from 1 to 1.5; every spawner here uses this drop zone.
    /// </summary>
    private void WaiteCreateCoin()
    {
        MyPool.GetObject(CoinNames[Random.Range(0, CoinNames.Length)], new LoadCallback(new Vector3(Random.Range(-2, 2), Random.Range(4, 6), Random.Range(1f, 1.5f))));
    }

    private void WaiteCreateMagicCoin()
    {
        MyPool.GetObject(MagicCoinNames[Random.Range(0, MagicCoinNames.Length)], new LoadCallback(new Vector3(Random.Range(-2, 2), Random.Range(4, 6), Random.Range(1f, 1.5f))));
    }


    /// <summary>
    /// Starts an award only when the game has started, nothing is playing, guide step 2 is off and
    /// guide step 3 is on. Setting isPlayAnimator blocks further dequeues until it is cleared, so
    /// awards play one at a time in queue order.
    /// </summary>
    private void shakeRaward()
    {

        if (!StaticData.isCanStartGame)
        {
            return;
        }

     


        if (StaticData.awardAnimaQueue.Count > 0 && !StaticData.isPlayAnimator && !StaticData.Guide_2 && StaticData.Guide_3)
        {
           
            StaticData.isPlayAnimator = true;
            this.shakeType = StaticData.awardAnimaQueue.Dequeue();
            StaticData.currentAwardType = this.shakeType;
            switch (this.shakeType)
            {
                case Constant.VALUE_1:
                    this.PlayAnimation(Constant.VALUE_1);
                    break;

                case Constant.VALUE_2:
                    this.PlayAnimation(Constant.VALUE_2);
                    break;

                case Constant.VALUE_3:
                    this.PlayAnimation(Constant.VALUE_3);
                    break;
                case Constant.VALUE_4:
                    this.PlayAnimation(Constant.VALUE_4);
                    break;

                case Constant.VALUE_5: 
                    this.PlayAnimation(Constant.VALUE_5);
                    break;

                default:
                    break;
            }
        }
    }

    /// <summary>
    /// VALUE_1 is the slot draw: it spends one ChouJiangCount, which BasketCollider raises per
    /// caught coin, and redraws the stars. VALUE_2 to VALUE_5 open the turntable and pass the type
    /// to LoadCanvasMainOptionsCallback, which picks the rotation mode once the view is shown.
    /// </summary>
    private void PlayAnimation(short type)
    {

        if (type == Constant.VALUE_1)
        {
            Canvas_ChouJiang.Instance.StartSlot();

            StaticData.ChouJiangCount--;

            Canvas_BG.Instance.showStars(StaticData.ChouJiangCount);
        }
        else if (type == Constant.VALUE_2)
        {
            ViewMgr.Instance.ShowView(ObjectName._Canvas_Turntable, null, new LoadCanvasMainOptionsCallback(type));

        }
        else if (type == Constant.VALUE_3)
        {
            ViewMgr.Instance.ShowView(ObjectName._Canvas_Turntable, null, new LoadCanvasMainOptionsCallback(type));
        }
        else if (type == Constant.VALUE_4)
        {
            ViewMgr.Instance.ShowView(ObjectName._Canvas_Turntable, null, new LoadCanvasMainOptionsCallback(type));

        }
        else if (type == Constant.VALUE_5)
        {
            ViewMgr.Instance.ShowView(ObjectName._Canvas_Turntable, null, new LoadCanvasMainOptionsCallback(type));
        }
    }

    /// <summary>
    /// 中奖后掉金币
    /// </summary>
    private void getCoin(int count)
    {

        // Higher entries give higher-denomination coins, from VALUE_3 giving Coin_2 up to VALUE_15
        // giving Coin_10.
        switch (count)
        {
            case Constant.VALUE_3:
                this.CreateCoin(ObjectName.Coin_2);
                break;

            case Constant.VALUE_5:
                this.CreateCoin(ObjectName.Coin_3);
                break;
            case Constant.VALUE_10:
                this.CreateCoin(ObjectName.Coin_5);
                break;
            case Constant.VALUE_15:
                this.CreateCoin(ObjectName.Coin_10);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Half the time spawns the named coin in the drop zone. Otherwise it upgrades a random tracked
    /// Coin_1 to a random larger coin at the same spot, or does nothing if no Coin_1 is tracked.
    /// </summary>
    private void CreateCoin(string name)
    {
        // Random.Range(1, 3) yields 1 or 2, a 50/50 split.
        int index = Random.Range(1, 3);
        if (index == 1)
        {
            MyPool.GetObject(name, new LoadCallback(new Vector3(Random.Range(-2, 2), Random.Range(4, 6), Random.Range(1f, 1.5f))));
        }
        else
        {
            if (StaticData.currentToltalCoinList.Count <= 0)
            {
                return;
            }
            else
            {
                GameObject obj = StaticData.currentToltalCoinList[Random.Range(0,StaticData.currentToltalCoinList.Count)];
                
                // Removing the coin from the list before returning it to the pool keeps the
                // tracking list free of pooled objects.
                StaticData.currentToltalCoinList.Remove(obj);
                Vector3 pos = obj.transform.position;
                MyPool.ReturnObject(obj);
                // Starting at index 1 skips Coin_1, so the replacement is Coin_2, Coin_3, Coin_5
                // or Coin_10.
                MyPool.GetObject(CoinNames[Random.Range(1, CoinNames.Length)],new LoadCallback(pos));
                
            }
        }
    }



    /// <summary>
    /// 每五分钟掉一个一次性魔法币
    /// </summary>
    private void CreateOneMagicCoin()
    {
        // Nothing spawns until the first-run guide is marked done, the game has started and fewer
        // than VALUE_10 magic coins are counted.
        if (PlayerPrefs.GetInt("playerGuide") != Constant.VALUE_1)
        {
            return;
        }
        if (!StaticData.isCanStartGame)
        {
            return;
        }
        if (StaticData.currentMagicCoinCount >= Constant.VALUE_10)
        {
            return;
        }
        MyPool.GetObject(MagicCoinNames[Random.Range(0, MagicCoinNames.Length)], new LoadCallback(new Vector3(Random.Range(-2, 2), Random.Range(4, 6), Random.Range(1f, 1.5f))));
    }

    /// <summary>
    /// 加宽篮筐
    /// </summary>
    public void moreWidth()
    {
        // Counts StaticData.basketTime down while the basket is widened; on expiry it clears the
        // flag, zeroes the time and plays animation 19. Widening changes only z, from 3.75 to 6.
        if (StaticData.isBasketScale)
        {
            StaticData.basketTime -= Time.deltaTime;
            if (StaticData.basketTime < 0)
            {
                StaticData.isBasketScale = false;
                StaticData.basketTime = 0;
              

               
                isChangePos = true;

                PlayerAnimator.Instance._playAttack(19);
           
            }
            // The wide scale is still applied on the step that expires, and startScale takes over
            // on the next call.
            this.m_transform.localScale = addScale;

        }
        else
        {
            this.m_transform.localScale = startScale;
        }
    }

    /// <summary>
    /// Pool listener that places a spawned coin at pos.
    /// </summary>
    public class LoadCallback : MyPool.IGetAssetListener
    {
        public Vector3 pos;

        public LoadCallback(Vector3 _pos)
        {
            this.pos = _pos;
        }

        public void Succeed(GameObject go)
        {
            // The coin stays kinematic while it is moved and rotated so physics does not act on
            // the jump; it is released at the end so it falls.
            go.GetComponent<Rigidbody>().isKinematic = true;
            go.SetActive(true);
            go.transform.position = pos;
            go.transform.localEulerAngles = new Vector3(270, 0, 0);


            // Only Coin_1 instances are tracked; CreateCoin upgrades from this list and
            // BasketCollider removes caught entries.
            if (go.name.Equals(ObjectName.Coin_1))
            {
                
                StaticData.currentToltalCoinList.Add(go);
            }

            go.GetComponent<Rigidbody>().isKinematic = false;


        }

        public void Failure()
        {
        }
    }
    /// <summary>
    /// Shown-view listener carrying the award type; Succeed maps VALUE_2 to VALUE_5 onto RotateType
    /// one to four and sets it before initData.
    /// </summary>
    public class LoadCanvasMainOptionsCallback : ViewMgr.IShowViewListener
    {
        public int type;

        public LoadCanvasMainOptionsCallback(int type)
        {
            this.type = type;
        }

        public void Failure()
        {

        }

        public void Succeed(BaseUI view)
        {
            if (this.type == Constant.VALUE_2)
            {
                Canvas_Turntable.Instance.myRotateType = Canvas_Turntable.RotateType.one;
                Canvas_Turntable.Instance.initData();
            }
            else if (this.type == Constant.VALUE_3)
            {
                Canvas_Turntable.Instance.myRotateType = Canvas_Turntable.RotateType.two;
                Canvas_Turntable.Instance.initData();
            }
            else if (this.type == Constant.VALUE_4)
            {
                Canvas_Turntable.Instance.myRotateType = Canvas_Turntable.RotateType.three;
                Canvas_Turntable.Instance.initData();
            }
            else if (this.type == Constant.VALUE_5)
            {
                Canvas_Turntable.Instance.myRotateType = Canvas_Turntable.RotateType.four;
                Canvas_Turntable.Instance.initData();
            }
        }
    }
}

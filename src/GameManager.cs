/*
 * Boots the game and tops up a low coin balance over time. Awake shows the loading canvas, loads
 * settings and sets first-run preferences. One second later it starts a chain in which each view's
 * load callback shows the next view and advances the loading bar, ending in the game UI and the
 * restoration of saved coins. Update adds one coin at intervals that depend on the current
 * balance. The nested LoadCallback places pooled objects from saved data.
 */
using UnityEngine;
using System.Collections.Generic;
using TDTK;

public class GameManager : MonoBehaviour
{
    private static GameManager mInstance;
    public static GameManager Instance
    {
        get
        {
            return mInstance;
        }
    }
    private byte[] byte_message;
    private float saveTime = 60;
    /// <summary>
    /// Countdown timers in seconds. CoinCD serves the refill mode entered at zero coins, and
    /// CoinCD2 to CoinCD6 serve the balance bands from the highest down to the lowest. Each timer
    /// resets to its start value when it fires, and all of them reset once the balance reaches 50.
    /// </summary>
    float CoinCD = 5;
    float CoinCD2 = 10;
    float CoinCD3 = 9;
    float CoinCD4 = 8;
    float CoinCD5 = 7;
    float CoinCD6 = 6;
    private void Awake()
    {
        mInstance = this;
        ViewMgr.Instance.ShowView(ObjectName._Canvas_Loading, null, new LoadCanvasMainOptionsCallback(), true);
        this.gameObject.AddComponent<DayRewardManager>();
        InvokeRepeating("GCRemove", 60, 60);
        // CreateGold ignores taps when the target frame rate is 15 or lower, so this value also
        // enables tapping.
        Application.targetFrameRate = 60;
        if (StaticData.mNeedleDic.Count < 0)
            LoadXmlMgr.GetInstance().XMLoadForReader("needle", 1);
        if (StaticData.mNeedleDic1.Count < 0)
            LoadXmlMgr.GetInstance().XMLoadForReader("needle1", 2);
        if (StaticData.mNeedleDic2.Count < 0)
            LoadXmlMgr.GetInstance().XMLoadForReader("needle2", 3);
        if (StaticData.mNeedleDic3.Count < 0)
            LoadXmlMgr.GetInstance().XMLoadForReader("needle3", 4);
 
        SettingsManager.LoadItemSettings();//道具配置
        SettingsManager.LoadLevelUpSettings();//升级配置
        SettingsManager.LoadCollectionSettings();//收藏配置
        SettingsManager.LoadCollectionItemSettings();//收藏道具配置
        SettingsManager.LoadTurntableSettings();//转盘配置

        // Marks the first launch so that the shake and sound settings are written to 0 only once.
        if (PlayerPrefs.GetString("oneLogin") != "y")
        {
            PlayerPrefs.SetString("oneLogin", "y");
            PlayerPrefs.SetInt("shake", 0);
            PlayerPrefs.SetInt("sound", 0);
        }
        // LoadingCanvas cancels its own repeat on its first call, so this runs once after one
        // second.
        InvokeRepeating("LoadingCanvas", 1, 1f);
        InvokeRepeating("GCRemove", 600, 600);
    }

    void Update()
    {
        // Time.deltaTime is scaled by the time scale, so the countdowns stop while the game is
        // paused at zero.
        if (StaticData.currentTotalCoins < 50)
        {
            if (StaticData.isGetCoinCD)
            {
                // Refill mode, entered from an empty balance, grants 1 coin every 5 s until the
                // balance passes 30; for example, going from 0 to 31 takes 31 grants, about 155 s
                // without other income.
                if (StaticData.currentTotalCoins <= 30)
                {
                    CoinCD -= Time.deltaTime;
                    if (CoinCD <= 0)
                    {
                        CoinCD = 5;
                        AddCoin();
                    }
                }
                else
                {
                    StaticData.isGetCoinCD = false;
                }

            }
            else
            {
                // Normal mode picks a band by balance: [40,50) every 10 s, [30,40) every 9 s,
                // [20,30) every 8 s, [10,20) every 7 s, and (0,10) every 6 s. A band's timer keeps
                // its partial countdown when the balance leaves that band.
                if (StaticData.currentTotalCoins < 50 && StaticData.currentTotalCoins >= 40)
                {
                    CoinCD2 -= Time.deltaTime;
                    if (CoinCD2 <= 0)
                    {
                        CoinCD2 = 10;
                        AddCoin();
                    }
                }
                else if (StaticData.currentTotalCoins < 40 && StaticData.currentTotalCoins >= 30)
                {
                    CoinCD3 -= Time.deltaTime;
                    if (CoinCD3 <= 0)
                    {
                        CoinCD3 = 9;
                        AddCoin();
                    }
                }
                else if (StaticData.currentTotalCoins < 30 && StaticData.currentTotalCoins >= 20)
                {
                    CoinCD4 -= Time.deltaTime;
                    if (CoinCD4 <= 0)
                    {
                        CoinCD4 = 8;
                        AddCoin();
                    }
                }
                else if (StaticData.currentTotalCoins < 20 && StaticData.currentTotalCoins >= 10)
                {
                    CoinCD5 -= Time.deltaTime;
                    if (CoinCD5 <= 0)
                    {
                        CoinCD5 = 7;
                        AddCoin();
                    }
                }
                else if (StaticData.currentTotalCoins < 10 && StaticData.currentTotalCoins > 0)
                {
                    CoinCD6 -= Time.deltaTime;
                    if (CoinCD6 <= 0)
                    {
                        CoinCD6 = 6;
                        AddCoin();
                    }
                }
                else if (StaticData.currentTotalCoins <= 0)
                {
                    // Reaching zero switches to refill mode, which keeps the 5 s rate until the
                    // balance is above 30.
                    StaticData.isGetCoinCD = true;
                }

            }

        }
        else
        {
            CoinCD2 = 10;
            CoinCD3 = 9;
            CoinCD4 = 8;
            CoinCD5 = 7;
            CoinCD6 = 6;
            CoinCD = 5;
        }
    }
    void AddCoin()
    {
        CalculateTotalCoin.addMagicOrCoin(0, 1);
    }

    void _Login()
    {
        InvokeRepeating("LoadingCanvas", 0.0f, 0.1f);
    }

    public void LoadingCanvas()
    {
        ViewMgr.Instance.ShowView(ObjectName._Canvas_Panel, null, new LoadCanvasMainOptionsCallback(), true);
        CancelInvoke("LoadingCanvas");
    }

    public void GCRemove()
    {
        // Forces a full collection and unloads assets that are no longer referenced; Awake
        // schedules it to repeat.
        System.GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    public class LoadCallback : MyPool.IGetAssetListener
    {
        public myGameObject _myGameObject;

        public LoadCallback(myGameObject obj)
        {
            _myGameObject = obj;
        }

        /// <summary>
        /// Applies the saved name, position and rotation while the rigidbody is kinematic, then
        /// hands the object back to physics.
        /// </summary>
        public void Succeed(GameObject go)
        {
            go.GetComponent<Rigidbody>().isKinematic = true;
            go.name = _myGameObject.name;
            go.transform.position = _myGameObject.pos;
            go.transform.localEulerAngles = _myGameObject.qua;
            go.GetComponent<Rigidbody>().isKinematic = false;
        }

        public void Failure()
        {

        }
    }

    public class LoadCanvasMainOptionsCallback : ViewMgr.IShowViewListener
    {
        public LoadCanvasMainOptionsCallback() { }
        public void Failure()
        {
        }
        /// <summary>
        /// One callback type serves every step. It branches on the loaded view's name, and each
        /// branch shows the next view with a new instance of itself, in the order Loading, Panel,
        /// BG, ChouJiang, GameUI.
        /// </summary>
        public void Succeed(BaseUI view)
        {
            if (view.name.CompareTo(ObjectName._Canvas_Loading) == 0)
            {
                StaticData.currentGameState = StaticData.GameState.Loading;
                Canvas_Loading.Instance.SetProcess(0.1f);
                AdSdk.Instance.showFullAd("Loading", false);
            }
            else if (view.name.CompareTo(ObjectName._Canvas_Panel) == 0)
            {
                Canvas_Loading.Instance.SetProcess(0.2f);
                ViewMgr.Instance.ShowView(ObjectName._canvas_BG, null, new LoadCanvasMainOptionsCallback(), true);
            }
            else if (view.name.CompareTo(ObjectName._canvas_BG) == 0)
            {
                ViewMgr.Instance.ShowView(ObjectName._Canvas_ChouJiang, null, new LoadCanvasMainOptionsCallback(), true);
                Canvas_Loading.Instance.SetProcess(0.3f);
            }
            else if (view.name.CompareTo(ObjectName._Canvas_ChouJiang) == 0)
            {
                ViewMgr.Instance.ShowView(ObjectName._Canvas_GameUI, null, new LoadCanvasMainOptionsCallback(), true);
                Canvas_Loading.Instance.SetProcess(0.5f);
                // The state switches to GameUI before saved objects are restored, so CreateGold's
                // state guard passes from here on.
                StaticData.currentGameState = StaticData.GameState.GameUI;

                List<Assets.Standard_Assets.SavePos> savedPosList = SaveData.Instance.LoadPosList("pos");
                int count = savedPosList != null ? savedPosList.Count : 0;
                int restoredCount = 0;
                // With no save, a starting set of coins is created; otherwise the saved entries
                // are recreated from their data.
                if (savedPosList == null || savedPosList.Count == 0)
                {
                    SaveData.Instance.CreateCoinStart();
                }
                else {
                    foreach (Assets.Standard_Assets.SavePos savedPos in savedPosList)
                    {
                        //世界模型不显示
                        if (savedPos.objectName != "Pebble_1")
                        {
                            SaveData.Instance.CreateCoin(savedPos);
                            restoredCount++;
                            // The arithmetic is float because it starts from 0.5f. Count includes
                            // the skipped Pebble_1 entries, so the bar may stop short of 1 until
                            // the explicit call below; for example, with count 4 and the second
                            // entry restored, 0.5 + 0.5×2/4 = 0.75.
                            Canvas_Loading.Instance.SetProcess(0.5f + 0.5f * restoredCount / count);
                        }
                    }
                }
                Canvas_Loading.Instance.SetProcess(1);
                // Set only after the restore has finished.
                StaticData.isCanCreateObject = true;
            }
        }
    }
}

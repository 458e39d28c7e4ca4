/*
 * Tracks the player's level and experience. On start it loads the saved level and experience into
 * the shared player data, waits until login is allowed, and then runs an experience update.
 * AddLevel adds experience, persists it through SaveData, and at the level threshold carries the
 * surplus over, throws the level-up reward, raises the level and refreshes the UI. Thresholds come
 * from the settings table through NewGetMaxExperience, which also updates the next-reward preview.
 */
using System;
using UnityEngine;


/// <summary>
/// 在Start中初始化角色
/// </summary>
public class GradeControl : MonoBehaviour
{
    public static GradeControl instance;
    int currentLevel; //当前等级
    int maxExperience = 0;//当前最大Exp
    private AwardPack ap;
    /// <summary>
    /// These offsets and starting amounts feed only the formula in getMaxExperience, and
    /// coinExperience also sets the default previous experience of 20.
    /// </summary>
    int coinCountOffset = 20;//初级升级奖励的偏移量
    int magicCoinCountOffset = 30;//高级升级奖励的偏移量
    int coinCount_start = 10;//初级升级奖励处初始钱
    int magicCoinCount_start = 15;//高级升级奖励处初始钱
    int coinExperience = 2; //初级升级奖励的经验偏移量
    int magicCoinExperience = 3; //高级升级奖励的经验偏移量

    void Start()
    {
        instance = this;

        StaticData.myPlayer.coins = StaticData.currentTotalCoins;
        StaticData.myPlayer.level = (short)SaveData.Instance.getData("level");
        // A saved level of 0 means nothing was stored yet, so the player starts at level 1.
        if (StaticData.myPlayer.level == 0)
        {
            StaticData.myPlayer.level = 1;
        }
        StaticData.myLevel = StaticData.myPlayer.level;
        StaticData.myPlayer.currentExperience = SaveData.Instance.getData("currentExperience");
        StaticData.myPlayer.previousExperience = SaveData.Instance.getData("previousExperience");
         GameLogic.Instance.GetAllCollectionItem();
         GameLogic.Instance.GetAllCollectionLevel();
        StaticData.myPlayer.maxExperience = NewGetMaxExperience(StaticData.myPlayer.level);
      
        if (StaticData.myPlayer.previousExperience == 0)
        {
            StaticData.myPlayer.previousExperience = coinExperience * 10;
        }
        // Experience is not added until login is allowed, and _addLevel polls for that every half
        // second.
        Invoke("_addLevel", 0.5f);
    }

    /// <summary>
    /// 当PlayerControl
    /// 赋值完成addLevel事件再增加经验
    /// </summary>
    void _addLevel()
    {
        if (StaticData.isCanLogin)
        {
            this.CancelInvoke("_addLevel");
            // Adding zero experience still persists the value, checks for a pending level-up and
            // refreshes the progress display.
            this.AddLevel(0);
        }
        else
        {
            Invoke("_addLevel", 0.5f);
        }
    }

    /// <summary>
    /// 根据吃到的钱数量和类型
    /// </summary>
    /// <param name="experience">经验</param>
    public void AddLevel(int experience)
    {
        // The total starts from the saved value rather than the in-memory one, so SaveData holds
        // the running total.
        StaticData.myPlayer.currentExperience = SaveData.Instance.getData("currentExperience");
        StaticData.myPlayer.currentExperience += experience;
        if (GameLogic.Instance)
        {
            // Any exception from the coin event is caught and dropped, so the experience update
            // still reaches the save below.
            try
            {
                GameLogic.Instance.SendCoinEvent(StaticData.getGoldTotalCountLife);
            }
            catch (Exception e)
            {

            }

        }
        SaveData.Instance._saveData_one("currentExperience", StaticData.myPlayer.currentExperience);

        StaticData.myPlayer.previousExperience = SaveData.Instance.getData("previousExperience");
        if (StaticData.myPlayer.previousExperience <= 0)
        {
            StaticData.myPlayer.previousExperience = coinExperience * 10;
        }

        StaticData.myPlayer.maxExperience = NewGetMaxExperience( StaticData.myPlayer.level);

        // At most one level is handled per call. For example, with a threshold of 100, 95 plus 10
        // gives 105, the level rises and 5 carries over. Any surplus beyond the next threshold
        // waits for a later call.
        if (StaticData.myPlayer.currentExperience >= StaticData.myPlayer.maxExperience)
        {
            StaticData.myPlayer.maxExperience = NewGetMaxExperience(StaticData.myPlayer.level);
            SaveData.Instance._saveData_one("previousExperience", StaticData.myPlayer.previousExperience);
            StaticData.myPlayer.previousExperience = SaveData.Instance.getData("previousExperience");
            StaticData.myPlayer.currentExperience = StaticData.myPlayer.currentExperience - StaticData.myPlayer.maxExperience;
            SaveData.Instance._saveData_one("currentExperience", StaticData.myPlayer.currentExperience);
            if (GameLogic.Instance)
            {
                // The reward is thrown for the level being left, before the increment.
                GameLogic.Instance.ThrowLevelUpReward(StaticData.myPlayer.level);
            }

            StaticData.myPlayer.level++;
            Canvas_GameUI.Instance.OnUpdatePlayerLevel();
            GameLogic.Instance.CheckOpenFunction(StaticData.myPlayer.level);
            // Called again for the new level so that the next-reward preview on Canvas_BG is
            // refreshed.
            NewGetMaxExperience(StaticData.myPlayer.level);

            SaveData.Instance._saveData_one("level", StaticData.myPlayer.level);

            if (StaticData.myLevel < StaticData.myPlayer.level)
            {
                StaticData.myLevel = StaticData.myPlayer.level;
            }
        }

        if (Canvas_BG.Instance)
        {
            Canvas_BG.Instance.showProgressBar();
            Canvas_BG.Instance.showLevels();
        }
    }

    /// <summary>
    /// 等待奖励物品显示
    /// </summary>
    void waite()
    {
        ap = MyMessageType.getJiangLiType(1);
        if (ap == null)
        {
            // Retries every second until the award of type 1 is available, then shows it.
            Invoke("waite", 1f);
            return;
        }
        ExchangeAward.Instance.showAward(ap.daoJuType, ap.daoJuCount);
    }


    /// <summary>
    /// 获取Level升级的最大经验值
    /// </summary>
    public int getMaxExperience(int level,int tempExperience)
    {
        // Level 3 gives ((3-1)*20+10)*2 = 100. Level 6 gives tempExperience + (int)(110*2*0.7 +
        // 45*3*0.3) = tempExperience + (int)(154 + 40.5) = tempExperience + 194.
        currentLevel = level;
        if (currentLevel <= 5)
        {
            maxExperience = ((currentLevel - 1) * coinCountOffset + coinCount_start) * coinExperience;
        }
        else
        {
            maxExperience = tempExperience+ (int)(((currentLevel - 1) * coinCountOffset + coinCount_start) * coinExperience * 0.7f
                + ((currentLevel - 5) * magicCoinCountOffset + magicCoinCount_start) * magicCoinExperience * 0.3f);
        }
        return maxExperience;
    }


    public int NewGetMaxExperience( int level)
    {
        currentLevel = level;

        // Any level outside the table gets a threshold of 10000000 and a Coin1 reward preview.
        int tempMaxExprience = 10000000;

        // Only levels below the table's entry count are looked up, even if a higher key exists.
        if (currentLevel < SettingsManager.LevelUpInfoDic.Count)
        {
            if (SettingsManager.LevelUpInfoDic.ContainsKey(currentLevel))
            {
                tempMaxExprience = SettingsManager.LevelUpInfoDic[currentLevel].exp;
                ExchangeAward.AwardType awardType = SettingsManager.LevelUpInfoDic[currentLevel].rewardType;

                if (Canvas_BG.Instance != null)
                {
                    Canvas_BG.Instance.ShowNextLevelUpReward(awardType);
                }
            }
            else
            {
                tempMaxExprience = 10000000;
                if (Canvas_BG.Instance != null)
                {
                    Canvas_BG.Instance.ShowNextLevelUpReward(ExchangeAward.AwardType.Coin1);
                }
                Debug.Log("Not find level");
            }
           
        }
        else
        {
            tempMaxExprience = 10000000;
            if (Canvas_BG.Instance != null)
            {
                Canvas_BG.Instance.ShowNextLevelUpReward(ExchangeAward.AwardType.Coin1);
            }
            Debug.Log("Not find level");

        }
        return tempMaxExprience;

    }


    public class LoadCallback : MyPool.IGetAssetListener
    {
        public void Succeed(UnityEngine.GameObject go)
        {
            // Succeed only activates the object, and load failures are ignored.
            go.SetActive(true);


        }

        public void Failure()
        {

        }
    }
}

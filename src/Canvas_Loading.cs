/*
 * Shows the loading progress bar and then starts the game. Update eases the slider toward
 * _toValue, which SetProcess, SliderAnim or _Show_StartBtn set; once the slider passes 0.999, the
 * start button appears after 0.5 s. Pressing it, or calling _waiteHideLoading for a 5 s delay,
 * runs waiteHideLoading. That call hides this canvas, enables play, resets the guide flags, grants
 * first-run coins and repairs a negative lifetime gold count.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class Canvas_Loading : BaseUI
{


	#region variables
    private static Canvas_Loading mInstance;

    private Button _startBtn;

    private GameObject _Loading_Start = null;

    private GameObject sliderBG;

    private Text num;

    private Slider amount;

    private GameObject _debugInfo;

    /// <summary>
    /// Target fraction from 0 to 1 that the slider moves toward.
    /// </summary>
    private float _toValue;

    /// <summary>
    /// Set once the slider has filled; after that Update does nothing.
    /// </summary>
    private bool _loadingComplete = false;

    private float _step;

    private float _offset = 0.02f;

    #endregion
    #region getEvent

    public static Canvas_Loading Instance
    {
        get { return Canvas_Loading.mInstance; }
    }

	#endregion
	#region monobehavior

    void Awake()
    {
        StaticData.currentGameState = StaticData.GameState.Loading;

        Canvas_Loading.mInstance = this;
        // Children are found by these exact names, so renaming them in the hierarchy breaks the
        // lookups.
        this._startBtn = this.transform.Find("start_Btn").GetComponent<Button>();
        this._Loading_Start = GameObject.FindGameObjectWithTag("_Loading_Start").gameObject;
        this.sliderBG = transform.Find("sliderbg").gameObject;
        this._debugInfo = this.transform.Find("debugInfo").gameObject;

        if (GameLogic.Instance.debug)
        {
            this._debugInfo.SetActive(true);
        }
        else
        {
            this._debugInfo.SetActive(false);
        }
        this._Loading_Start.SetActive(false);
            
        if (this._startBtn)
        {
            this._startBtn.onClick.AddListener(StartGame);
            this._startBtn.gameObject.SetActive(false);
        }

        if (this.sliderBG)
        {
            this.num = this.sliderBG.transform.Find("num").GetComponent<Text>();
            this.amount = this.sliderBG.GetComponent<Slider>();
        }

        if (this.amount && this.num)
        {
            this.amount.value = 0.0f;         
            this._toValue = 0;
            this.num.text = 0 + "%";
        }



    }
  

   

    void StartGame()
    {
        waiteHideLoading();
    }

	//开启游戏按钮
	void Show_StartBtn(){
		this.sliderBG.SetActive (false);
		this._startBtn.gameObject.SetActive (true);
        StaticData.isCanLogin = false;

        StaticData.isCanShowAds = true;

        // Cancelling drops any other pending Show_StartBtn calls, so the button is shown once.
        this.CancelInvoke("Show_StartBtn");
	}

	public void _Show_StartBtn(){
        this._toValue = 1;
        this.num.text = 100 + "%";
        this.Invoke("Show_StartBtn", 0.5f);
       
	}
    public void _waiteHideLoading()
    {

        this.Invoke("waiteHideLoading", 5f);
    }

	//开始游戏 进行游戏初始化 
	private void waiteHideLoading()
	{
        ViewMgr.Instance.HideView(ObjectName._Canvas_Loading);

        StaticData.isCanStartGame = true;

        this._Loading_Start.SetActive(false);

        if (PlayerManager.Instance)
        {
            PlayerManager.Instance.StartOnlineReward();
        }

        AdSdk.Instance.showNativeBannerAd();

        AudioManager.Instance.PlayAudio(23, Camera.main.transform.position,0.3f);

        StaticData.Guide_1 = false;
        StaticData.Guide_2 = false;
        StaticData.Guide_3 = false;
        StaticData.Guide_4 = false;
        StaticData.Guide_5 = false;
        StaticData.Guide_3 = true;
        // First run only: tops up coins below 100 and magic coins below 200, then marks the guide
        // done. This never repeats, and the playerGuide checks in Basket and Basket_Stay then
        // pass.
        if (PlayerPrefs.GetInt("playerGuide") != Constant.VALUE_1)
        {
            if (PlayerPrefs.GetInt("currentTotalCoins") < 100)
            {
                CalculateTotalCoin.addMagicOrCoin(0, Constant.VALUE_200);
            }

            if (PlayerPrefs.GetInt("currentTotalMagicCoin") < 200)
            {
                CalculateTotalCoin.addMagicOrCoin(1, Constant.VALUE_200);
            }

            PlayerPrefs.SetInt("playerGuide", Constant.VALUE_1);
        }

        if (GameLogic.Instance)
        {
            GameLogic.Instance.CheckOfflineReward();
        }

        if (PlayerPrefs.HasKey("GoldTotalCountLife"))
	      {
		        StaticData.getGoldTotalCountLife =	PlayerPrefs.GetInt("GoldTotalCountLife");
	     }
            // A negative stored count is reported and replaced by its absolute value: -30 becomes
            // 30 and is saved back.
            if (StaticData.getGoldTotalCountLife < 0)
	      {
		         GAStats.Instance.SendEvent("Error","GoldTotalCountLife is < 0::"+StaticData.getGoldTotalCountLife);
                 StaticData.getGoldTotalCountLife = -StaticData.getGoldTotalCountLife;
                 PlayerPrefs.SetInt("GoldTotalCountLife", StaticData.getGoldTotalCountLife);
	         }
        if ( Canvas_BG.Instance != null)
        {
            Canvas_BG.Instance.showProgressBar();
        }
    }

      
    /// <summary>
    /// Advances the target by a random 0.02, 0.04 or 0.06, since integer Random.Range(1, 4) gives 1
    /// to 3. When the next step would pass 0.99, it stops repeating and parks at 0.98 or 0.99, so
    /// only _Show_StartBtn reaches 1. For example, a target of 0.95 plus a step of 0.06 makes 1.01,
    /// so it parks.
    /// </summary>
    private void SliderAnim()
    {
            this._step = UnityEngine.Random.Range(1, 4) * this._offset;
        if ((this._step + this._toValue) > 0.99f)
        {
            this.CancelInvoke("SliderAnim");
		        if (UnityEngine.Random.Range(0,2) ==  0)
		        {
		            this._toValue = 0.98f;
		        }
		        else {
		            this._toValue = 0.99f;
		        }
        }
		else
		{
            this._toValue += this._step;
        }
    }
    void Update()
    {
        if (this._loadingComplete)
        {
            return;
        }
        // Reaching full calls _Show_StartBtn once, guarded by _loadingComplete.
        if (amount.value > 0.999f)
        {
            Instance._Show_StartBtn();
            this._loadingComplete = true;
            return;
        }

        if (this._toValue == this.amount.value)
        {
            return;
        }
        float overVaule = this._toValue - this.amount.value;
        // Snaps to the target when within 0.01 of it; otherwise fills at 0.5 per second and is
        // clamped to the target, so an empty-to-full bar takes about 2 s.
        if (Mathf.Abs(overVaule) < 0.01f)
        {
            this.amount.value = this._toValue;
        }
        else
        {
            this.amount.value += Time.deltaTime * 0.5f;
            if (this.amount.value > this._toValue)
            {
                this.amount.value = this._toValue;
            }
        }
        // The cast truncates, so 0.456 shows as 45%.
        this.num.text = (int)(this.amount.value * 100) + "%";

    }
    #endregion

    /// <summary>
    ///接受场景加载进度
    /// </summary>
    /// <param name="value">当前进度</param>
	public void SetProcess(float value)
    {
        this._toValue = value;

    }


}

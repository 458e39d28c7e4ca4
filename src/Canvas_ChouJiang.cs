using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The slot machine: a spin turns three reels for a while and stops on a result, whose prize it
/// queues for the basket (coins or a bonus) or as an award wheel.
/// </summary>
public class Canvas_ChouJiang : BaseUI
{
    private static Canvas_ChouJiang mInstance;

    public static Canvas_ChouJiang Instance
    {
        get { return mInstance; }
    }

    public Text[] text_Reels;
    public Text text_Result;

    /// <summary>The results: 0 nothing; 3, 5, 10, 15 coins; 50, 100 the small and big bonus; -2..-5 wheel 2..5.</summary>
    private static readonly int[] Results = { 0, 3, 5, 10, 15, 50, 100, -2, -3, -4, -5 };
    private static readonly string[] Symbols = { "", "3", "5", "10", "15", "S", "B", "W1", "W2", "W3", "W4" };
    private static readonly System.Collections.Generic.List<int> Weights = new System.Collections.Generic.List<int> { 40, 16, 12, 8, 5, 4, 2, 4, 3, 3, 3 };

    private const float SpinTime = 2f;
    private float mSpinLeft;
    private float mReelStep;
    private int mResult;

    void Awake()
    {
        mInstance = this;
    }

    public void StartSlot()
    {
        mResult = CommonUtil.RandomIndexByWeight(Weights);
        mSpinLeft = SpinTime;
        text_Result.text = string.Empty;
    }

    void Update()
    {
        if (mSpinLeft <= 0)
        {
            return;
        }
        mSpinLeft -= Time.deltaTime;
        mReelStep -= Time.deltaTime;
        if (mReelStep <= 0)
        {
            mReelStep = 0.1f;
            foreach (Text reel in text_Reels)
            {
                reel.text = Symbols[Random.Range(1, Symbols.Length)];
            }
        }
        if (mSpinLeft <= 0)
        {
            EndSlot();
        }
    }

    /// <summary>Shows the result on the reels and queues its prize; the next award may play.</summary>
    private void EndSlot()
    {
        // a bonus that is not ready is no luck
        if ((Results[mResult] == 50 && !StaticData.isS_award_cd) || (Results[mResult] == 100 && !StaticData.isB_award_cd))
        {
            mResult = 0;
        }
        for (int i = 0; i < text_Reels.Length; i++)
        {
            // no prize: the reels stop on symbols that differ
            text_Reels[i].text = mResult > 0 ? Symbols[mResult] : Symbols[1 + i];
        }
        int result = Results[mResult];
        if (result > 0)
        {
            StaticData.getMoreGoldQueue.Enqueue(result);
            text_Result.text = result >= 50 ? (result == 50 ? "Small bonus!" : "Big bonus!") : "Coin prize!";
        }
        else if (result < 0)
        {
            StaticData.awardAnimaQueue.Enqueue(-result);
            text_Result.text = "Award wheel!";
        }
        else
        {
            text_Result.text = "No luck";
        }
        StaticData.isPlayAnimator = false;
    }
}

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The award wheel the slot machine wins: four kinds, each with eight prizes. It spins, gives the
/// prize it stops on, closes and lets the next award play.
/// </summary>
public class Canvas_Turntable : BaseUI
{
    public enum RotateType
    {
        one,
        two,
        three,
        four
    }

    private static Canvas_Turntable mInstance;

    public static Canvas_Turntable Instance
    {
        get { return mInstance; }
    }

    public Transform image_Turntable;
    public Text text_Type;
    public Text text_Prize;

    public RotateType myRotateType = RotateType.one;

    /// <summary>The eight prizes of each kind of wheel: award and count.</summary>
    private static readonly int[][,] Prizes =
    {
        new int[,] { { 1, 5 }, { 1, 10 }, { 2, 5 }, { 1, 15 }, { 3, 3 }, { 1, 20 }, { 2, 8 }, { 4, 2 } },
        new int[,] { { 2, 10 }, { 3, 5 }, { 4, 3 }, { 5, 1 }, { 2, 15 }, { 3, 8 }, { 4, 5 }, { 5, 2 } },
        new int[,] { { 8, 1 }, { 9, 1 }, { 10, 1 }, { 11, 1 }, { 12, 1 }, { 13, 1 }, { 8, 2 }, { 11, 2 } },
        new int[,] { { 6, 2 }, { 6, 3 }, { 6, 5 }, { 7, 1 }, { 6, 8 }, { 6, 4 }, { 7, 2 }, { 6, 10 } }
    };

    private int mPrize;

    void Awake()
    {
        mInstance = this;
    }

    /// <summary>Sets the wheel for its kind and spins it to a random prize.</summary>
    public void initData()
    {
        text_Type.text = "Award wheel " + (int)(myRotateType + 1);
        text_Prize.text = string.Empty;
        mPrize = Random.Range(0, 8);
        image_Turntable.localEulerAngles = Vector3.zero;
        Hashtable hash = new Hashtable();
        hash.Add("rotation", new Vector3(0f, 0f, -360f * 3 - mPrize * 45f));
        hash.Add("time", 3f);
        hash.Add("easeType", iTween.EaseType.easeOutQuint);
        hash.Add("oncomplete", "OnRotateEnd");
        hash.Add("oncompletetarget", gameObject);
        iTween.RotateTo(image_Turntable.gameObject, hash);
    }

    private void OnRotateEnd()
    {
        int[,] prizes = Prizes[(int)myRotateType];
        int type = prizes[mPrize, 0];
        int count = prizes[mPrize, 1];
        text_Prize.text = (ExchangeAward.AwardType)type + " X " + count;
        ExchangeAward.Instance.showAward(type, count);
        Invoke("Close", 1f);
    }

    private void Close()
    {
        Hide();
        StaticData.isPlayAnimator = false;
    }
}

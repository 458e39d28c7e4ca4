/*
 * Grants a one-time thank-you reward when its button is clicked. Type decides whether a random
 * number of coins or magic coins is added to the totals, and mission progress and analytics are
 * recorded either way. A floating hint showing the amount is then spawned beside the button, and
 * the button's own object destroys itself.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class GainThankYouReward : MonoBehaviour
{
    public Button button;
    public GameObject gameobjectCoinHint;


    private int type;//1-coin,2-magicCoin

    public Sprite magicCoin_sprite;//图标

    /// <summary>
    /// Write-only, and the click handler branches on it, so it must be set before the button is
    /// clicked.
    /// </summary>
    public int Type 
    {
        set { type = value; }
    }
    private void OnEnable()
    {
        button.onClick.AddListener(GetThankYouReward);
    }
    private void OnDisable()
    {
        button.onClick.RemoveListener(GetThankYouReward);
    }
    public void GetThankYouReward()
    {
        AudioClip clip = ResourceManager.Load<AudioClip>(ResourceType.Sound, "button_cute_01");
        AudioManager.Instance.PlayAudio(clip);
        int max = 0;
        if (type==1)
        {
            max = 6;
        }
        else if (type == 2)
        {
            max = 4;
        }
        // With int arguments the upper bound of Random.Range is exclusive, so coins give 1 to 5
        // and magic coins give 1 to 3.
        int count = UnityEngine.Random.Range(1, max);

        if (type==1)
        {
            MissionManager.Instance.TouchMissionItem(MissionItem.MissionTarget.LoveYou, 1);
            // The first argument selects the currency: 0 for coins here and 1 for magic coins
            // below.
            CalculateTotalCoin.addMagicOrCoin(0, (short)count);
            GAStats.Instance.SendEvent("button", "mainmenu", "tap me");
        }
        else  if (type == 2)
        {
            MissionManager.Instance.TouchMissionItem(MissionItem.MissionTarget.LoveYou, 1);
            CalculateTotalCoin.addMagicOrCoin(1, (short)count);
            GAStats.Instance.SendEvent("button", "mainmenu", "tapmemagic");
            AdSdk.Instance.showFullAd("ThinkYouReward", false);
        }
      ShowCoinHint(count);

    }
    /// <summary>
    /// 显示获得乘的动画效果
    /// </summary>
    private void ShowCoinHint(int count)
    {
        GameObject objCoin = Instantiate(gameobjectCoinHint);
        // The hint is parented to the button's parent and keeps local coordinates, so it appears
        // where the button was.
        objCoin.transform.SetParent(transform.parent, false);
        objCoin.transform.localPosition = transform.localPosition;
        objCoin.transform.localScale = new Vector3(0.4f, 0.4f, 0);
        if (type==2)
        {
            objCoin.GetComponent<Image>().sprite = magicCoin_sprite;
        }
        AutoHide script = objCoin.GetComponent<AutoHide>();
        script.Initialize(count);
        script.IsMove = true;

        DestroyThis();
    }
    private void DestroyThis()
    {
        Destroy(this.gameObject);
    }
}

/*
 * Shows the table board's figures, all read from StaticData: queued spins, drops out of 8, level,
 * the experience bar and the icon of the next level's reward. Awake stores the instance, fills the
 * texts and asks GradeControl for the current level's maximum experience; the public show methods
 * redraw one figure each.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The table's board: queued spins (stars), drops left, experience, level and the next level's reward.
/// </summary>
public class Canvas_BG : BaseUI
{
    private static Canvas_BG mInstance;

    public static Canvas_BG Instance
    {
        get { return mInstance; }
    }

    public Text text_Stars;
    public Text text_CreateCD;
    public Text text_Level;
    public Slider slider_Experience;
    public Image image_NextReward;

    void Awake()
    {
        mInstance = this;
        showStars(StaticData.ChouJiangCount);
        showCreateCD();
        showLevels();
        if (GradeControl.instance != null)
        {
            GradeControl.instance.NewGetMaxExperience(StaticData.myPlayer.level);
        }
    }

    public void showStars(int count)
    {
        text_Stars.text = "Spins: " + count;
    }

    public void showCreateCD()
    {
        text_CreateCD.text = "Drops: " + StaticData.currentGoldCount + "/8";
    }

    public void showProgressBar()
    {
        // Current experience divided by maximum, so 30 of 120 gives 0.25; a maximum of 0 shows an
        // empty bar instead of dividing by zero.
        slider_Experience.value = StaticData.myPlayer.maxExperience > 0 ? (float)StaticData.myPlayer.currentExperience / StaticData.myPlayer.maxExperience : 0f;
    }

    public void showLevels()
    {
        text_Level.text = "Level " + StaticData.myPlayer.level;
    }

    public void ShowNextLevelUpReward(ExchangeAward.AwardType type)
    {
        // The reward's enum value is used as the item id for the sprite lookup.
        image_NextReward.sprite = ResourceManager.Load<Sprite>(ResourceType.ItemSprite, GameLogic.Instance.GetItemImageNameByID((int)type));
    }
}

/*
 * Blocking popup that freezes the game when shown, by zeroing the time scale and raising the pause
 * flag; its button quits the application.
 */
using TDTK;
using UnityEngine;
using UnityEngine.UI;
public class Canvas_Timer : BaseUI
{

    public Button Yes_Btn;
    public void Awake()
    {
        if (Yes_Btn)
        {
            Yes_Btn.onClick.AddListener(Yes_BtnClick);
        }
    }
    void Yes_BtnClick()
    {
        Application.Quit();
    }

    public override void OnShow()
    {
        Time.timeScale = 0;
        StaticData.isBreak = true;
    }
}

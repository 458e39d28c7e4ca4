/*
 * Help screen that registers itself as the shared instance and, when hidden, returns the game
 * state to GameUI.
 */
using UnityEngine;

public class Canvas_Help : BaseUI
{
    private static Canvas_Help mInstance;

    public static Canvas_Help Instance
    {
        get { return Canvas_Help.mInstance; }
    }


  

    void Awake()
    {
        Canvas_Help.mInstance = this;   
    }

   
    public override void OnHide()
    {
        base.OnHide();
        StaticData.currentGameState = StaticData.GameState.GameUI;
    }
}

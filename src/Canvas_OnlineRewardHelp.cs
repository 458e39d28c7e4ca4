/*
 * Shows which online rewards have been collected. When the panel becomes active it switches on the
 * first N entries of getObject, where N is the integer value of the player's last reward type. The
 * close button hides the view.
 */
using System.Collections.Generic;
using TDTK;
using UnityEngine;
using UnityEngine.UI;

public class Canvas_OnlineRewardHelp : BaseUI
{
    private static Canvas_OnlineRewardHelp instance;
    public Button button_Close;
    public List<GameObject> getObject;
    public static Canvas_OnlineRewardHelp Instance
    {
        get
        {
            return instance;
        }
    }
    // Use this for initialization
    void Awake()
    {
        instance = this;
        if (button_Close != null)
        {
            button_Close.onClick.AddListener(OnClickClose);
        }
    }

    void OnEnable()
    {
        for (int i = 0; i < (int)PlayerManager.Instance.LastGetRewardType; i++)
        {
            getObject[i].SetActive(true);
        }
    }
    void OnClickClose()
    {
        ViewMgr.Instance.HideView(ObjectName._Canvas_OnlineRewardHelp);
    }
}

/*
 * Constructing it resets the UI to Ready and then switches to ThirdSDKLoginWindow; each SetState
 * that changes the state notifies every registered screen.
 */
using UnityEngine;

/// <summary>
/// 客户端游戏中心类
/// </summary>
public class UICenter
{
    public UICenter()
    {
        Initialize();
    }

    private void Initialize()
    {
        UIStateManage.SetState(UI_STATE.Ready);

        UIStateManage.SetState(UI_STATE.ThirdSDKLoginWindow);
    }
}

/*
 * Runs the network tip state, which, while shown, removes itself once ClientNetWork.Ping drops to
 * 15000 or less.
 */
using UnityEngine;
using NetBox;

public class UINetPingTip : UIState
{
    bool bShow = false;

    // Use this for initialization
    void Start()
    {
        State = UI_STATE.NetPingTip;
        base.Start();
    }

    public override void Show()
    {
        bShow = true;
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
        bShow = false;
    }

    void Update()
    {
        // This check runs every frame; bShow keeps the removal from repeating after Hide.
        if (bShow &&
            ClientNetWork.Ping <= 15000)
        {
            UIStateManage.RemoveState(State);
        }
    }
}

/*
 * Runs the gift-code panel: the player types a code, submits it to the server, and sees the result
 * in a dialog. The handler is tied to the server's gift-result event only while the component is
 * enabled. Each result, success or failure, clears the input and hides the loading widget.
 */
using UnityEngine;
using System;

public class UIGift : UIState
{

    /// <summary>
    /// State restored on close; UIGameMenu sets this before opening the panel.
    /// </summary>
    public static UI_STATE S_CLOSE_STATE = UI_STATE.Ready;
    [SerializeField]
    UIInput input;
    [SerializeField]
    GameObject rewardTipObj;
    [SerializeField]
    UILabel rewardLabel;

    void Start()
    {
        State = UI_STATE.Gift;
        base.Start();
    }
    void OnEnable()
    {
        // Pairing OnEnable and OnDisable keeps exactly one subscription while the panel is active,
        // so a result is not handled twice.
        NetGameDelegate.OnNoticeGiftResult += HandleResult;
    }
    void OnDisable()
    {
        // Unsubscribing also stops a disabled panel from reacting to late results.
        NetGameDelegate.OnNoticeGiftResult -= HandleResult;
    }
    public override void Show()
    {
        base.Show();
        // Zero scale hides the reward tip without deactivating the object.
        rewardTipObj.transform.localScale = Vector3.zero;
    }
    private void HandleResult(SC_Protocol.NoticeGiftResult param)
    {
        // On success the granted gold amount is formatted into the "UI_Box" text; any other result
        // shows the generic failure text.
        if (param.m_result == SC_Protocol.NoticeGiftResult.Result.Success)
        {
            
            UIRewardDialog.Instance.Show( UICommon.LocalizationStringFormat("UI_Box", param.m_goldCoin ));
        }
        else
        {
            UISmallDialog.Instance.ShowDialog(UICommon.GetString("UI_GetRewardFromCodeFailed"), null, 26);
        }

        // Clears the field in both cases so the same code is not sent again by accident.
        input.value = string.Empty;
        UILoadingWidget.Instance.Hide();
    }

    public void OnClickSumbit()
    {
        //发送请求
        if (!string.IsNullOrEmpty(input.value))
        {
            // Only non-empty text is sent; the answer comes back through HandleResult.
            NetLogicFunc.RequestGift( input.value);  
        }
        else
        {
            UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.GetString("UI_PleaseInputCode"), null, 26);
        }
        AudioController.Play("UIClick");
    }

    public void OnClickClose()
    {
        // Returns to whatever state opened the panel, Ready if none was set.
        UIStateManage.SetState(S_CLOSE_STATE);
        AudioController.Play("UIClick");
    }
}

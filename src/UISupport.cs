/*
 * Feedback screen registered as UI_STATE.Support. Submitting non-empty text starts the Submit
 * coroutine and shows a loading widget. Submit posts id, way, title and content to FeedbackServer
 * and hides the widget when the request finishes. Only a response body of exactly "1" counts as
 * success: the screen closes and the input is cleared. Errors and any other response show the
 * failure dialog.
 */
using UnityEngine;
using System.Collections;

public class UISupport : UIState
{
    public static UI_STATE S_CLOSE_STATE = UI_STATE.Ready;

    public UIInput input;

    public void Start()
    {
        State = UI_STATE.Support;
        base.Start();
    }

    public void OnClickClose()
    {
        UIStateManage.SetState(S_CLOSE_STATE);
        AudioController.Play("UIClick");
    }

    public void OnClickSubmit()
    {
        AudioController.Play("UIClick");
        // Empty input sends nothing.
        if (!string.IsNullOrEmpty(input.value))
        {
            StartCoroutine(Submit());
            UILoadingWidget.Instance.Show(UICommon.GetString("UI_SumbitWaiting"), 0.7F);
        }
    }

    private IEnumerator Submit()
    {
        WWWForm form = new WWWForm();

        // The account ID is sent when present, otherwise the device identifier.
        if (string.IsNullOrEmpty(FishGameApp.Instance.DataLogin.AccountID))
        {
            form.AddField("id",SystemInfo.deviceUniqueIdentifier);
        }
        else
        {
            form.AddField("id", FishGameApp.Instance.DataLogin.AccountID);
        }
        form.AddField("way", FishGameApp.GetTgChannel);
        // The title field carries the app version.
        form.AddField("title", FishGameApp.GetVersion().ToString());

        // The device identifier is appended to the message even when an account ID was sent.
        form.AddField("content", input.value + " DeviceID:" + SystemInfo.deviceUniqueIdentifier);

        WWW www = new WWW(FishGameApp.FeedbackServer, form);
        yield return www;
        UILoadingWidget.Instance.Hide();
        // Network errors keep the input text, so the player can resubmit.
        if (www.error != null)
        {
            SDebug.Log(www.error);
            SDebug.Log("提交失败,请重新提交！");
            UIPopupDialog.Instance.ShowDialog(
                UICommon.GetString("UI_FailedFeedBack"),
                null, UILayerSortingConfig.POPUP_UI_LAYER);
            yield break;
        }

        // Any body other than "1" is treated as failure, and the input is kept.
        if (www.text == "1")
        {
            SDebug.Log("成功");
            UIStateManage.SetState(S_CLOSE_STATE);
            UIPopupDialog.Instance.ShowDialog(
                UICommon.GetString("UI_SuccessFeedBack"),
                null, UILayerSortingConfig.POPUP_UI_LAYER);
            input.value = string.Empty;
        }
        else
        {
            SDebug.Log(UICommon.GetString("UI_FailedFeedBack"));
            UIPopupDialog.Instance.ShowDialog(
               UICommon.GetString("UI_FailedFeedBack"),
               null, UILayerSortingConfig.POPUP_UI_LAYER);
        }       
    }

}

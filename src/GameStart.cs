/*
 * Runs the startup sequence: starts audio and the app, shows the loading widget, then launches
 * three coroutines side by side. Two set optional app values from web replies and leave defaults
 * on failure. DownLoadServerCfg decides the flow: it posts version and channel, decodes the reply
 * with ParseServerCfg and then either forces an update, offers one, or loads the main UI scene. A
 * failed download or parse shows a dialog whose first button retries the whole request and whose
 * second quits.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Text;

public class GameStart : MonoBehaviour
{
    public enum UpdateState
    {
        None,
        Force,
        CanUpdate,
    }

    string updateUrl = string.Empty;
    UpdateState updateState;

    void Start()
    {
        FishAudioControllerMgr.Instance.Initialize();

        AudioController.PlayMusic("BG_01");

        FishGameApp.Instance.Initialize();
        UILoadingWidget.Instance.Show(UICommon.GetString("UI_DownCfg"), 0.7f);

        StartCoroutine(LoadNewYear());
        StartCoroutine(LoadKeFuTelephone());
        ReloadServerCfg();
    }

    IEnumerator LoadNewYear()
    {
        WWWForm form = new WWWForm();
        form.AddField("channel", FishGameApp.GetChannel);
        form.AddField("version", FishGameApp.GetVersion().ToString());

        WWW www = new WWW(FishGameApp.NewYearUrl, form);
        yield return www;
        // NewVersion becomes true only when the reply text is exactly "1"; any other text or an
        // error sets it false.
        if (www.error == null)
        {
            if (www.text == "1")
            {
                FishGameApp.Instance.NewVersion = true;
            }
            else
            {
                FishGameApp.Instance.NewVersion = false;
            }
        }
        else
        {
            FishGameApp.Instance.NewVersion = false;
        }
    }

    IEnumerator LoadKeFuTelephone()
    {
        WWWForm form = new WWWForm();

        WWW www = new WWW(FishGameApp.KeFuTelephoneUrl);
        yield return www;
        // On an error KeFuTelephone is left as it was.
        if (www.error == null)
        {
            FishGameApp.Instance.KeFuTelephone = www.text;
        }
    }

    void ReloadServerCfg()
    {
        StartCoroutine(DownLoadServerCfg());
    }

    /// <summary>
    /// Waits one second, hides the loading widget and then switches to UIMainScene.
    /// </summary>
    IEnumerator LoadScene()
    {
        yield return new WaitForSeconds(1f);
        UILoadingWidget.Instance.Hide();
        Application.LoadLevel("UIMainScene");
    }

    IEnumerator DownLoadServerCfg()
    {
        WWWForm form = new WWWForm();
        // The version is sent with one decimal place, so 2 becomes "2.0".
        form.AddField("version", FishGameApp.GetVersion().ToString("F1"));
        form.AddField("channel", FishGameApp.GetChannel);
        // Each request appends a random r value from 0 to 9999, so the URL differs between
        // attempts.
        WWW www = new WWW(FishGameApp.AccountServer+"ServerInfoCfg.php?r=" + UnityEngine.Random.Range(0, 10000).ToString(), form);
        yield return www;
        if (www.error == null && ParseServerCfg(www.text))
        {
            // In the forced case the second button quits; in the optional case it continues to the
            // main scene, while the first button only opens updateUrl and does not load the scene.
            if (updateState == UpdateState.Force)
            {
                UIDialogWithTwoBtn.Instance.ShowDialog(UICommon.GetString("UI_NeedUpdate"),
                    delegate () { Application.OpenURL(updateUrl); },
                    delegate () { QuiteApplication.Quit(); },
                    26);
            }
            else if (updateState == UpdateState.CanUpdate)
            {
                UIDialogWithTwoBtn.Instance.ShowDialog(UICommon.GetString("UI_NeedUpdate1"),
                    delegate () { Application.OpenURL(updateUrl); },
                    delegate () { StartCoroutine(LoadScene()); },
                    26);
            }
            else
            {
                StartCoroutine(LoadScene());
            }
        }
        else
        {
            UIDialogWithTwoBtn.Instance.ShowDialog(UICommon.GetString("UI_DownCfgError"),
                delegate ()
                {
                    ReloadServerCfg();
                    UIDialogWithTwoBtn.Instance.Hide();
                }
                , delegate ()
                {
                    QuiteApplication.Quit();
                }
                , 26);
        }
    }

    /// <summary>
    /// The reply is Base64 of UTF-8 config text. Invalid Base64 or a non-numeric port returns false.
    /// </summary>
    bool ParseServerCfg(string content)
    {
        // Decoding goes Base64 to bytes, then UTF-8 to text, then Configure. Update column 0
        // selects the state: "1" forces, "2" offers an update, anything else means none.
        if (string.IsNullOrEmpty(content))
        {
            return false;
        }
        Configure configure = new Configure();
        byte[] raw;
        try
        {
            raw = Convert.FromBase64String(content);
        }
        catch (FormatException)
        {
            return false;
        }
        content = Encoding.UTF8.GetString(raw);
        configure.Load(content);
        string strUpdate = configure.GetArray("ServerInfo", "Update", 0);
        updateUrl = configure.GetArray("ServerInfo", "Update", 1);
        if (strUpdate == "1")
        {
            updateState = UpdateState.Force;
            // A forced update returns right away, so GameServer, GamePort and FeedbackServer are
            // left unchanged.
            return true;
        }
        else if (strUpdate == "2")
        {
            updateState = UpdateState.CanUpdate;
        }
        else
        {
            updateState = UpdateState.None;
        }
        FishGameApp.GameServer = configure.GetArray("ServerInfo", "GameServer", 0);
        int port;
        // A non-numeric port returns false even though updateState and GameServer are already set,
        // which leads the caller to the retry dialog.
        if (!int.TryParse(configure.GetArray("ServerInfo", "GameServer", 1), out port))
        {
            return false;
        }
        FishGameApp.GamePort = port;
        FishGameApp.FeedbackServer = configure.GetArray("ServerInfo", "FeedbackServerUrl", 0);
        return true;
    }
}

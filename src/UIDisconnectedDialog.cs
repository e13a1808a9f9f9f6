/*
 * Keeps one disconnection dialog, created from a Resources prefab on first use and kept across
 * scene loads. It can be opened two ways: ShowDialogOnlyOKBtn hides the close button and also
 * hides the loading widget, while ShowDialog shows the close button. OK runs the stored callback
 * and then hides the dialog; Cancel only hides it.
 */
using UnityEngine;

public class UIDisconnectedDialog : MonoBehaviour {

    public delegate void EventCallback();

    private static UIDisconnectedDialog instance;

    public GameObject closeBtnObj;

    public UILabel contentLabel;

    [SerializeField]
    private UIScrollView scrollView;

    private EventCallback callback = null;

    public static UIDisconnectedDialog Instance
    {
        get
        {
            if (instance == null)
            {
                var obj = (GameObject)Instantiate(Resources.Load("UI-Prefab/UI Root-DisconnectedDialog"));
                instance = obj.GetComponent<UIDisconnectedDialog>();
            }
            return instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ShowDialogOnlyOKBtn(string content, EventCallback call = null, int fontSize = 26)
    {
        SDebug.Log(content);

        contentLabel.fontSize = fontSize;
        gameObject.SetActive(true);

        // The close button stays hidden until a ShowDialog call turns it back on.
        closeBtnObj.SetActive(false);

        contentLabel.text = content;
        scrollView.ResetPosition();
        callback = call;

        UILoadingWidget.Instance.Hide();
    }

    public void ShowDialog(string content, EventCallback call = null, int fontSize = 26)
    {
        SDebug.Log(content);

        contentLabel.fontSize = fontSize;
        gameObject.SetActive(true);
        contentLabel.text = content;
        closeBtnObj.SetActive(true);

        scrollView.ResetPosition();
        callback = call;
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }

    #region OnClickCancel按钮
    public void OnClickCancel()
    {
        Hide();
        AudioController.Play("UIClick");
    }
    #endregion

    #region  OnClickOK按钮
    /// <summary>
    /// The callback runs before Hide, so a callback that reopens this dialog with ShowDialog gets
    /// it closed again by the Hide that follows.
    /// </summary>
    public void OnClickOK()
    {
        if (callback != null)
            callback();

        Hide();
        AudioController.Play("UIClick");
    }
    #endregion
}

/*
 * Keeps one popup dialog, created from a Resources prefab on first use and kept across scene
 * loads; the freeze panels use it for their error messages. ShowDialogOnlyOKBtn hides the close
 * button and the loading widget, while ShowDialog shows the close button. OK hides the dialog and
 * then runs the stored callback; Cancel only hides it.
 */
using UnityEngine;

public class UIPopupDialog : MonoBehaviour
{
    public delegate void EventCallback();

    private static UIPopupDialog instance;

    public GameObject closeBtnObj;

    public UILabel contentLabel;

    [SerializeField]
    private UIScrollView scrollView;

    private EventCallback callback = null;

    public static UIPopupDialog Instance
    {
        get
        {
            if (instance == null)
            {
                var obj = (GameObject)Instantiate(Resources.Load("UI-Prefab/UI Root-PopupDialog"));
                instance = obj.GetComponent<UIPopupDialog>();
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

        closeBtnObj.SetActive(false);

        contentLabel.text = content;
        scrollView.ResetPosition();
        callback = call;

        // Only this show mode hides the loading widget.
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
    /// Hiding first means a callback that opens another popup through ShowDialog leaves it on
    /// screen. The callback is not cleared, so it stays until the next show replaces it.
    /// </summary>
    public void OnClickOK()
    {
        Hide();
        if (callback != null)
            callback();
        AudioController.Play("UIClick");
    }
    #endregion
}

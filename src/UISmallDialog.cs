/*
 * Keeps one small text dialog with OK and cancel buttons, created from a Resources prefab on first
 * use and kept across scene loads. ShowDialog sets the text, font size and callback, and Cancel
 * only hides the dialog.
 */
using UnityEngine;

public class UISmallDialog : MonoBehaviour {

    public delegate void EventCallback();

    private static UISmallDialog instance;

    public UILabel contentLabel;

    private EventCallback callback = null;

    public static UISmallDialog Instance
    {
        get
        {
            if (instance == null)
            {
                var obj = (GameObject)Instantiate(Resources.Load("UI-Prefab/UI Root-SmallDialog"));
                instance = obj.GetComponent<UISmallDialog>();
            }
            return instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ShowDialog(string content, EventCallback call = null, int fontSize = 26)
    {
        contentLabel.fontSize = fontSize;

        gameObject.SetActive(true);
        contentLabel.text = content;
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
    /// Hides before the callback, so a callback that reopens the dialog leaves it visible. The
    /// callback stays stored until the next ShowDialog.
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

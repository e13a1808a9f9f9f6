/*
 * Keeps one announcement dialog that is created from a Resources prefab on first use and survives
 * scene loads. ShowDialog sets the text, font size and optional callback, OK hides the dialog and
 * then runs that callback, and Cancel only hides it.
 */
using UnityEngine;

public class UIAnnouncement : MonoBehaviour {

    public delegate void EventCallback();

    private static UIAnnouncement instance;

    public UILabel contentLabel;

    [SerializeField]
    private UIScrollView scrollView;

    private EventCallback callback = null;

    /// <summary>
    /// Loads and instantiates the prefab whenever the stored instance is null, including after
    /// Unity has destroyed it.
    /// </summary>
    public static UIAnnouncement Instance
    {
        get
        {
            if (instance == null)
            {
                var obj = (GameObject)Instantiate(Resources.Load("UI-Prefab/UI Root-Announcement"));
                instance = obj.GetComponent<UIAnnouncement>();
            }
            return instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ShowDialog(string content, EventCallback call = null, int fontSize = 36)
    {
        SDebug.Log(content);

        contentLabel.fontSize = fontSize;
        gameObject.SetActive(true);
        contentLabel.text = content;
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
    public void OnClickOK()
    {
        // Hiding comes first, so a callback that calls ShowDialog again leaves the dialog visible.
        Hide();
        if (callback != null)
            callback();
        AudioController.Play("UIClick");
    }
    #endregion
}

/*
 * Keeps one two-button dialog created from a Resources prefab on first use. ShowDialog stores
 * separate OK and cancel callbacks, and neither button hides the dialog, so closing it is left to
 * a callback or a call to Hide.
 */
using UnityEngine;

public class UIDialogWithTwoBtn : MonoBehaviour
{
    public delegate void EventCallback();

    private static UIDialogWithTwoBtn instance;

    public UILabel contentLabel;

    private EventCallback okCallback = null;
    private EventCallback noCallback = null;

    public static UIDialogWithTwoBtn Instance
    {
        get
        {
            if (instance == null)
            {
                var obj = (GameObject)Instantiate(Resources.Load("UI-Prefab/UI Root-DialogWithTwoBtn"));
                instance = obj.GetComponent<UIDialogWithTwoBtn>();
            }
            return instance;
        }
    }

    public void ShowDialog(string content, EventCallback okEvent = null, EventCallback noEvent = null, int fontSize = 26)
    {
        contentLabel.fontSize = fontSize;
        gameObject.SetActive(true);
        contentLabel.text = content;
        okCallback = okEvent;
        noCallback = noEvent;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    #region OnClickCancel点击
    /// <summary>
    /// Each callback runs at most once per ShowDialog because it is cleared after it runs, so a
    /// later click only plays the sound.
    /// </summary>
    public void OnClickCancel()
    {
        if (noCallback != null)
        {
            noCallback();
            // Clearing happens after the call, so a callback that calls ShowDialog with a new
            // cancel callback has that new one cleared here.
            noCallback = null;
        }

        AudioController.Play("UIClick");
    }
    #endregion

    #region OnClickOK按钮
    public void OnClickOK()
    {
        if (okCallback != null)
        {
            okCallback();
            okCallback = null;
        }

        AudioController.Play("UIClick");
    }
    #endregion
}

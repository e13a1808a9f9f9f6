/*
 * Provides a scene loading overlay built like UILoadingWidget. It is a prefab loaded from
 * Resources on first access, registered and hidden in Awake, and forgotten in OnDestroy so that it
 * can be reloaded. Show turns it on and sets its label, and HaveShow tracks whether it is visible.
 */
using UnityEngine;

public class UISceneLoadingWidget : MonoBehaviour
{
    public delegate void EventDelegate();

    public class TimingData
    {
        public EventDelegate TimeOutDelegate;
        public float fCountTime;
    }

    private static UISceneLoadingWidget _instance;
    public static UISceneLoadingWidget Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject prefab =
                    Instantiate(Resources.Load("UI-Prefab/UISceneLoadingWidget")) as
                        GameObject;

                _instance = prefab.GetComponent<UISceneLoadingWidget>();
            }

            return _instance;
        }
    }

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
            Hide();
        }
    }

    void OnDestroy()
    {
        _instance = null;
    }


    public bool HaveShow { get; set; }
    public UILabel label;

    public void Show(string text = "")
    {
        gameObject.SetActive(true);

        if (string.IsNullOrEmpty(text))
        {
            // With no text given, picks a random tip key from LocalTip_0 to LocalTip_8, because
            // the integer Range excludes its upper bound of 9.
            label.text = UICommon.GetString("LocalTip_" + UnityEngine.Random.Range(0, 9));
        }
        else
        {
            label.text = text;
        }

        HaveShow = true;
    }

    public void SetLoadingText(string text)
    {
        label.text = text;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        HaveShow = false;
    }
}

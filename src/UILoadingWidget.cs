/*
 * Provides one busy overlay with a spinner and a message, loaded from a Resources prefab on first
 * use. Instance instantiates the prefab if no copy exists. Awake registers the first copy and
 * hides it, and OnDestroy clears the reference so the next access loads the prefab again. Show and
 * Hide switch the GameObject on and off, and HaveShow tracks which state it is in.
 */
using UnityEngine;

public class UILoadingWidget : MonoBehaviour
{
    public delegate void EventDelegate();

    public class TimingData
    {
        public EventDelegate TimeOutDelegate;
        public float fCountTime;
    }

    static UILoadingWidget _instance;
    public static UILoadingWidget Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject prefab = Instantiate(Resources.Load("UI-Prefab/UILoadingWidget")) as GameObject;

                _instance = prefab.GetComponent<UILoadingWidget>();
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
    public float speed;
    public GameObject loading;
    public UILabel label;
    public UISprite sprite;

    /// <summary>
    /// alpha sets the sprite's opacity and is 0.7 by default; a null or empty text falls back to
    /// the UI_Loading_Run string.
    /// </summary>
    public void Show(string text = "", float alpha = 0.7f)
    {
        gameObject.SetActive(true);

        sprite.alpha = alpha;
        if (string.IsNullOrEmpty(text))
        {
            label.text = UICommon.GetString("UI_Loading_Run");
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


    void Update()
    {
        // Spins the loading object around the back axis by speed degrees per second, and only
        // while the object is active.
        loading.transform.Rotate(Vector3.back, Time.deltaTime * speed);
    }

}

/*
 * Asks for the coin-freeze password before an action, using a single lazily created prefab
 * instance that Show moves under the caller's object. Typed digits are copied into a row of labels
 * on submit. OK compares the input to the stored password, closing the panel and running the
 * callback on a match. Every miss raises count, and from the third miss on a 30-second lockout
 * starts: the overlay is shown and the Time coroutine counts down once a second. count, isWait and
 * m_Time live on the instance, so they carry over between Show calls.
 */
using UnityEngine;
using System.Collections;

public class UIUnFreezeCoin : MonoBehaviour
{
    [SerializeField]
    private UIInput input;

    [SerializeField]
    private UILabel[] labels;
    [SerializeField]
    private UILabel timeLabel;

    public GameObject black;

    public delegate void EventCallback();

    private bool isWait = false;
    private int count = 0;
    private float m_Time = 30f;

    private static UIUnFreezeCoin instance;

    public static UIUnFreezeCoin Instance
    {
        get
        {
            if (instance == null)
            {
                var obj = (GameObject)Instantiate(Resources.Load("UI-Prefab/UnFreezeCoin"));
                instance = obj.GetComponent<UIUnFreezeCoin>();
            }
            return instance;
        }
    }

    private EventCallback callback = null;

    public void Show(GameObject obj, EventCallback call = null)
    {
        gameObject.SetActive(true);

        // The prefab is re-centred at unit scale under each new parent.
        gameObject.transform.parent = obj.transform;
        gameObject.transform.localPosition = Vector3.zero;
        gameObject.transform.localScale = Vector3.one;

        // A lockout still running keeps its overlay, and its countdown goes on from where it was.
        black.SetActive(isWait);
        // Deactivating the object stops its coroutines, so a countdown pauses while hidden and
        // resumes here. Stopping first keeps a single countdown if Show is called while already
        // visible.
        StopAllCoroutines();
        if (isWait)
            StartCoroutine(Time());

        Init();

        callback = call;
    }

    void Init()
    {
        input.value = string.Empty;

        for (int i = 0; i < labels.Length; i++)
        {
            labels[i].text = string.Empty;
        }
    }

    string GetLabelsString()
    {
        string resStr = string.Empty;

        for (int i = 0; i < labels.Length; i++)
        {
            resStr += labels[i].text;
        }

        return resStr;
    }

    /// <summary>
    /// Puts one character per label, dropping extra characters and blanking the labels left over.
    /// The parameter hides the labels field.
    /// </summary>
    public void SetLabels(UILabel[] labels, string temp)
    {
        char[] chars = temp.ToCharArray();

        if (chars.Length == 0 || chars.Length < labels.Length)
        {
            for (int i = 0; i < chars.Length; i++)
            {
                labels[i].text = chars[i].ToString();
            }

            for (int i = chars.Length; i < labels.Length; i++)
            {
                labels[i].text = string.Empty;
            }
        }
        else
        {
            for (int i = 0; i < labels.Length; i++)
            {
                labels[i].text = chars[i].ToString();
            }
        }
    }

    /// <summary>
    /// Shows the remaining seconds, waits one second, decrements, and starts itself again instead
    /// of looping. From 30 the label goes 30, 29 down to 1, and at 0 the lockout ends, count goes
    /// back to 0 and m_Time back to 30.
    /// </summary>
    IEnumerator Time()
    {
        timeLabel.text = UICommon.LocalizationStringFormat("UI_PlayerInfo_Wait", m_Time);
        yield return new WaitForSeconds(1f);
        m_Time--;

        if (m_Time <= 0f)
        {
            isWait = false;
            count = 0;

            black.SetActive(false);
            m_Time = 30f;
        }
        else
            StartCoroutine(Time());
    }

    public void OnSubmitInput()
    {
        if (input.value != string.Empty && input.value != null)
        {
            SetLabels(labels, input.value);
        }
    }

    public void OnClickOKBtn()
    {
        if (input.value != string.Empty && input.value != null)
        {
            // Convert.ToInt32 throws FormatException for non-numeric text.
            int password = System.Convert.ToInt32(input.value);

            if (password == FishGameApp.Instance.DataCenter.GetFreezePsw())
            {
                OnClickCancelBtn();

                if (callback != null)
                    callback();
            }
            else
            {
                // count is reset only when a lockout ends, so misses before a correct entry still
                // count toward the next lockout.
                count++;

                if (count >= 3)
                {
                    // The message gets count and the seconds left, which is 30 when a lockout
                    // starts from rest.
                    UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.LocalizationStringFormat("UI_PlayerInfo_WaitTip", count, m_Time), null, 26);
                    isWait = true;
                    StartCoroutine(Time());

                    black.SetActive(true);
                }
                else
                    UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.GetString("UI_PlayerInfo_ErrorPsw"), null, 26);

                Init();
            }
        }
        else
        {
            // Empty input shows a tip and does not raise count.
            UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.GetString("UI_PlayerInfo_UnFreezeTip"), null, 26);
        }
    }

    /// <summary>
    /// Hiding also stops a running countdown until the next Show.
    /// </summary>
    public void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
        Init();
    }
}

/*
 * Lets the player set or change the numeric password that freezes coins, with each UIInput's
 * digits copied into a row of one-character labels when submitted. A stored password of 0 means
 * none is set: Init then hides the old-password row, and OnClickOKBtn skips the old-password
 * check. A change is accepted only when both new entries match. The request is then sent, the
 * password is stored locally at once, and the panel closes, which also clears every field.
 */
using UnityEngine;

public class UIFreezeCoin : MonoBehaviour
{
    [SerializeField]
    private UIInput input1;
    [SerializeField]
    private UIInput input2;
    [SerializeField]
    private UIInput oldInput;

    [SerializeField]
    private UILabel[] labels1;
    [SerializeField]
    private UILabel[] labels2;
    [SerializeField]
    private UILabel[] oldLabels;

    private int password;

    // Use this for initialization
    void Start()
    {

    }

    public void Init()
    {
        oldInput.value = string.Empty;
        input1.value = string.Empty;
        input2.value = string.Empty;

        SetLabels(labels1, string.Empty);
        SetLabels(labels2, string.Empty);
        SetLabels(oldLabels, string.Empty);

        if (FishGameApp.Instance.DataCenter.GetFreezePsw() == 0)
            oldInput.transform.parent.gameObject.SetActive(false);
        else
            oldInput.transform.parent.gameObject.SetActive(true);
    }

    /// <summary>
    /// Joins the label texts in order, so labels 1, 2 and empty give "12".
    /// </summary>
    string GetLabelsString(UILabel[] labels)
    {
        string resStr = string.Empty;
        for(int i = 0;i<labels.Length;i++)
        {
            resStr += labels[i].text;
        }
        return resStr;
    }

    /// <summary>
    /// Puts one character per label and blanks the rest. With three labels, "12" gives 1, 2 and
    /// empty, while "12345" gives 1, 2, 3 with the extra characters dropped.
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

    public void OnSubmitOldPass()
    {
        if (oldInput.value != string.Empty && oldInput.value != null)
        {
            SetLabels(oldLabels, oldInput.value);            
        }
        else
        {
            UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.GetString("UI_PlayerInfo_ErrorPsw"), null, 26);
            return;
        }

        // Convert.ToInt32 throws FormatException for non-numeric text. A wrong number shows the
        // error, and Init clears all three inputs.
        if(System.Convert.ToInt32(oldInput.value) != FishGameApp.Instance.DataCenter.GetFreezePsw())
        {
            UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.GetString("UI_PlayerInfo_ErrorPsw"), null, 26);
            Init();
        }
    }

    public void OnSubmitFirstPass()
    {
        if (input1.value != string.Empty && input1.value != null)
        {
            SetLabels(labels1, input1.value);           
        }
    }

    public void OnSubmitSecondPass()
    {
        if (input2.value != string.Empty && input2.value != null)
        {
            SetLabels(labels2, input2.value);            
        }
    }

    public void OnClickOKBtn()
    {
        int oldPassword;
        // TryParse makes non-numeric old-password text count as a mismatch instead of throwing.
        if (FishGameApp.Instance.DataCenter.GetFreezePsw() == 0 ||
            (int.TryParse(oldInput.value, out oldPassword) && oldPassword == FishGameApp.Instance.DataCenter.GetFreezePsw()))
        {
            // The two entries are compared as strings, so 012 and 12 do not match. Entering 0
            // twice stores 0, which the panel then treats as no password.
            if (input1.value == input2.value && input1.value != string.Empty)
            {
                password = System.Convert.ToInt32(input1.value);
                NetLogicFunc.RequestChgUserGoldLock(password);
                FishGameApp.Instance.DataCenter.SetFreezePsw(password);
                OnClickCancelBtn();
            }
            else
            {
                UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.GetString("UI_PlayerInfo_InputPsw"), null, 26);
                Init();
            }
        }
        else
        {
            // Here the fields keep what was typed.
            UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.GetString("UI_PlayerInfo_OldPsw"), null, 26);
        }
    }

    public void OnClickCancelBtn()
    {
        gameObject.SetActive(false);
        Init();
    }    
}

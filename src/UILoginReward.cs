/*
 * Runs the login reward window. On Show it builds one LoginRewardItem per configured reward day,
 * and while enabled it rebuilds them whenever a reward result arrives.
 */
using UnityEngine;


public class UILoginReward : UIState
{

    /// <summary>
    /// State to switch to when closed; stays Ready unless a caller sets it before opening.
    /// </summary>
    public static UI_STATE S_CLOSE_STATE = UI_STATE.Ready;


    [SerializeField]
    private UIItemStorageDerive m_itemStorage;


    // Use this for initialization
    void Start()
    {
        State = UI_STATE.LoginReward;
        base.Start();
    }

    void OnEnable()
    {
        // Subscribes only while enabled, so a disabled window does not rebuild its items.
        NetGameDelegate.OnNoticeLoginRewardResult += Refesh;
    }

    void OnDisable()
    {
        NetGameDelegate.OnNoticeLoginRewardResult -= Refesh;
    }

    void Refesh(SC_Protocol.NoticeLoginRewardResult param)
    {
        Init();
    }

    public override void Show()
    {
        base.Show();
        Init();
    }

    /// <summary>
    /// Items are initialised with their list index, so reward table keys are looked up as 0 through
    /// Count-1.
    /// </summary>
    void Init()
    {
        m_itemStorage.ReBuild(GameConfigure.Instance.loginRewardDic.Count);
        for (int i = 0; i < m_itemStorage.m_ListObj.Count; ++i)
        {
            m_itemStorage.m_ListObj[i].GetComponent<LoginRewardItem>().Initialize(i);
        }
    }

    public void OnClickClose()
    {
        UIStateManage.SetState(S_CLOSE_STATE);

        AudioController.Play("UIClick");
    }
}

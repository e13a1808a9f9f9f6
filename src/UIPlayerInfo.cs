/*
 * Runs the player-info screen as a UIState. The base-info panel is always shown, and the
 * bind-phone, change-icon and freeze-coin buttons each open their own panel and hide the other
 * two. Show resets the panels and listens for OnUserChgCannon until Hide, and each such event
 * rebuilds the base info through Initialize.
 */
using UnityEngine;
using static SC_Protocol;

public class UIPlayerInfo : UIState
{
    public UIBaseInfo baseInfoPanel;
    public UIBindTel bindTelNum;
    public UIChangeIcon changeIcon;
    public UIFreezeCoin freezeCoin;

    public static UI_STATE S_CLOSE_STATE = UI_STATE.Ready;

    private void Start()
    {
        State = UI_STATE.PlayerInfo;
        base.Start();
    }

    public void Init()
    {
        baseInfoPanel.gameObject.SetActive(true);
        bindTelNum.gameObject.SetActive(false);
        changeIcon.gameObject.SetActive(false);
        freezeCoin.gameObject.SetActive(false);

        baseInfoPanel.Initialize();
    }

    public override void Show()
    {
        base.Show();        
        Init();      
        // Each Show adds one handler and each Hide removes one, so Show and Hide must alternate to
        // keep a single subscription.
        NetGameDelegate.OnUserChgCannon += Refresh;        
    }

    public override void Hide()
    {
        base.Hide();
        NetGameDelegate.OnUserChgCannon -= Refresh;
    }

    //修改炮台后刷新，因为只显示当前自己炮台，所以不需要传参数
    void Refresh(SC_Protocol.NoticeAnnouncement param)
    {
        // Going through Initialize also runs the base UIState Initialize, and Init closes any open
        // subpanel.
        Initialize();
    }

    protected override void Initialize()
    {
        base.Initialize();

        Init();
    }

    #region 按钮点击OnClickCloseBtn
    public void OnClickCloseBtn()
    {
        // S_CLOSE_STATE is public and static, so other code can change which state closing leads
        // to; it starts as Ready.
        UIStateManage.SetState(S_CLOSE_STATE);
        AudioController.Play("UIClick");
    }

    public void OnClickChangeIconBtn()
    {
        bindTelNum.gameObject.SetActive(false);
        changeIcon.gameObject.SetActive(true);
        freezeCoin.gameObject.SetActive(false);

        changeIcon.Initialize();
    }

    public void OnClickBindTelBtn()
    {
        bindTelNum.gameObject.SetActive(true);
        changeIcon.gameObject.SetActive(false);
        freezeCoin.gameObject.SetActive(false);
    }

    public void OnClickFreezeCoinBtn()
    {
        bindTelNum.gameObject.SetActive(false);
        changeIcon.gameObject.SetActive(false);
        freezeCoin.gameObject.SetActive(true);

        freezeCoin.Init();
    }

    public void OnClickUnFreezeCoinBtn()
    {
        // Passes this screen's object as the new parent, with no callback.
        UIUnFreezeCoin.Instance.Show(this.gameObject);
    }
    #endregion
}

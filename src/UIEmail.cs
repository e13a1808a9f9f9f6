/*
 * Shows the player's mail list and swaps to a detail panel for a single mail. Show resets to the
 * list panel, builds one row per entry in the data center's email list and subscribes Refresh to
 * the open-email event; Hide removes that subscription. Each row reports its position back through
 * ShowDetail, which hands the matching entry to the detail panel and flips the two panels.
 */
using UnityEngine;
using static SC_Protocol;

public class UIEmail : UIState {

	[SerializeField]
	private UIItemStorageDerive emailItemStorage;
    [SerializeField]
    private GameObject emailsListObj;
    [SerializeField]
    private GameObject emailDetailObj;
    [SerializeField]
    private EmailDetail emailDetail;
	[SerializeField]
	private UILabel tipLabel;
	

	void Start()
	{
		State = UI_STATE.Email;
		base.Start();
	}
	
	public override void Show()
	{
		base.Show();
	    emailDetailObj.SetActive(false);
        emailsListObj.SetActive(true);
		Init();
		// Show adds the handler and Hide removes it, so Show and Hide must stay paired or Refresh
		// would run more than once per event.
		NetGameDelegate.OnOpenEmail += Refresh;
	}

	//箱子改变回调
	private void Refresh(OpenEmailResult param)
	{
		Init();
		// The current list is forwarded only when OnReadEmail has listeners, since invoking a null
		// delegate would throw.
		if (NetGameDelegate.OnReadEmail != null)
			NetGameDelegate.OnReadEmail(FishGameApp.Instance.DataCenter.EmailList);
	}

	public override void Hide()
	{
		base.Hide();
		NetGameDelegate.OnOpenEmail -= Refresh;
	}

	public static UI_STATE S_CLOSE_STATE = default(UI_STATE);
    #region 功能函数
	public void Init()
	{
		int _length = FishGameApp.Instance.DataCenter.EmailList.Count;
		// With an empty list the tip label appears and the loop below runs zero times.
		if (_length == 0)
        {
			tipLabel.gameObject.SetActive(true);
		}
		else
        {
			tipLabel.gameObject.SetActive(false);
		}
		
		emailItemStorage.ReBuild(1, _length, _length);
		for (int i = 0; i < _length; i++)
		{
			PersonalEmailInfo email = FishGameApp.Instance.DataCenter.EmailList[i];
			EmailItem emailItem = emailItemStorage.m_ListObj[i].GetComponent<EmailItem>();
			// Row i stores index i, which ShowDetail later uses to fetch the same list entry, so
			// the index holds only until the list changes and the rows are rebuilt.
			emailItem.index = i;
			emailItem.Initialize(email);
		}
	}

	public void ShowDetail(int index)
	{
		emailDetail.ShowDetail(index, FishGameApp.Instance.DataCenter.EmailList[index]);
		OnClickDetailBtn();
    }

	#endregion
	#region UI事件
    public void OnClickDetailBtn()
    {
        emailDetailObj.SetActive(true);
        emailsListObj.SetActive(false);
    }
    public void OnClickDetailGetBtn()
    {
        emailsListObj.SetActive(true);
        emailDetailObj.SetActive(false);
    }
	public void OnClickMainCloseBtn()
	{
		UIStateManage.RemoveState(UI_STATE.Email);
	}
	#endregion

}

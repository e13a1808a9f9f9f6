/*
 * Leaderboard window that refreshes on every Show. It fills the gold and huafei labels and builds
 * one LeadboardItem per DataCenter.LeadBoardList entry, passing its zero-based rank. It shows a
 * no-rank placeholder when the list is empty and resets the scroll. Close returns to RoomWindow.
 */
using UnityEngine;
using static SC_Protocol;


public class UILeadboard : UIState {

	
	[SerializeField]
	private UIScrollView scrollView;
	[SerializeField]
	private UIItemStorageDerive itemStorage;
	
	[SerializeField]
	private GameObject noRankObj;
	[SerializeField]
	private UILabel goldCountLabel;
	[SerializeField]
	private UILabel huaFeiCountLabel;
	
	void Start () 
	{
		State = UI_STATE.LeadBoard;
		base.Start();
			}

	public override void Show () 
	{
		base.Show ();
		Initialize ();
			}
	
	void Initialize () 
	{
		goldCountLabel.text = FishGameApp.Instance.DataCenter.GetPlayerGoldCoin ().ToString ();
		huaFeiCountLabel.text = FishGameApp.Instance.DataCenter.HuafeiCard.ToString ();
		
		itemStorage.ReBuild (FishGameApp.Instance.DataCenter.LeadBoardList.Count);
		// The loop runs over the built objects and indexes LeadBoardList directly, so storage must
		// hold exactly as many objects as the list has entries.
		int count = itemStorage.m_ListObj.Count;
		
		for (int i = 0; i < count; i++) 
		{
			LeadBoardData data = FishGameApp.Instance.DataCenter.LeadBoardList[i];
			itemStorage.m_ListObj[i].GetComponent<LeadboardItem>().SetData(i , data);
		}		
		// With zero entries no rows are built and the placeholder is shown.
		noRankObj.SetActive(count <= 0);
		scrollView.ResetPosition();
	}
	
	public void OnClickCloseBtn()
	{
		UIStateManage.SetState (UI_STATE.RoomWindow);
		AudioController.Play ("UIClick");
	}
}

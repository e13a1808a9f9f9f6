/*
 * Help window that rebuilds its item list from the room config each time it is shown. Its close
 * button returns to whichever state set S_CLOSE_STATE.
 */
using static SC_Protocol;
using UnityEngine;

public class UIHuafeiHelp : UIState {
	public static UI_STATE S_CLOSE_STATE = UI_STATE.Ready;
	
	[SerializeField]
	private UIItemStorageDerive storage;
	
	void Start() {
		this.State = UI_STATE.HuafeiHelp;
		base.Start ();
	}
	
	public override void Show() {
		
		base.Show ();
		Init ();
	}
	
	private void Init() {

		// Room config keys are read from 1 upward, so Count − 1 items are built and item i reads
		// key i+1. For example, 4 entries give items for keys 1 to 3.
		storage.ReBuild(GameConfigure.Instance.roomInfoDic.Count - 1);

		for (int i = 0 , count = storage.m_ListObj.Count; i < count; i++) {

			UIRoomItem tempItem = storage.m_ListObj[i].GetComponent<UIRoomItem>();
			tempItem.Initialize(GameConfigure.Instance.roomInfoDic[i+1]);
			tempItem.isCenter = true;
		}
	}
	
	public void OnClickClose() {
		
		UIStateManage.SetState (S_CLOSE_STATE);
		AudioController.Play ("UIClick");
	}	
}

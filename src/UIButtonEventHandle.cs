/*
 * Click handlers shared by buttons across the menu and game screens, plus a per-frame countdown of
 * the VIP expiry while logged in. Most handlers copy the current UI state into the target window's
 * static S_CLOSE_STATE before switching, so that window's close button can return there, and then
 * play the click sound. Several switch to a "Window" variant of the state when the scene is kUI
 * and to another state otherwise. Leaving a room, logging out and buying a gift go through
 * NetLogicFunc requests, with a loading widget shown while the reply is pending.
 */
using UnityEngine;
using static SC_Protocol;

public class UIButtonEventHandle : MonoBehaviour 
{
	/// <summary>
	/// Seconds counted since the shared VIP counter was last decremented.
	/// </summary>
	private float countTime = 0;
	
	void Update () {
		if (!FishGameApp.Instance.DataLogin.IsLogin)
			return;
			
		if (FishGameApp.Instance.DataCenter.VipExpireTSeconds > 0)
		{	
			// The shared counter drops by one once a full second has been counted; at 60 fps that
			// is about every 60 frames. Resetting to 0 drops any time beyond the second.
			countTime += Time.deltaTime;
			if (countTime >= 1)
			{
				FishGameApp.Instance.DataCenter.VipExpireTSeconds -= 1;
				countTime = 0;
			}
		}
	}
	
	public void OnClickHuafeiBtn()
	{
		UIHuafei.S_CLOSE_STATE = UIStateManage.Instance.CurState;
		UIStateManage.SetState (UI_STATE.HuafeiWindow);
		AudioController.Play ("UIClick");
	}
	
	public void OnClickHuafeiHelpBtn()
	{
		UIHuafeiHelp.S_CLOSE_STATE = UIStateManage.Instance.CurState;
		UIStateManage.SetState (UI_STATE.HuafeiHelpWindow);
		AudioController.Play ("UIClick");
	}
	
	public void OnClickBackBtn()
	{
		// In a game scene this confirms and then asks to leave the room. When a Room state is
		// active it confirms and then logs out. In any other state it only plays the sound.
		if (FishGameApp.Instance.GameState.SecneState == GameStateMgr.State.kGame) {
						
			UISmallDialog.Instance.ShowDialog(UICommon.GetString("UI_BackRoomSelect"), () => {
				
				NetLogicFunc.RequestLeaveRoom();	
				UILoadingWidget.Instance.Show(UICommon.GetString("UI_Send_LeaveRoom"), 0.7f);
			});
		}
		else if(UIStateManage.haveState(UI_STATE.Room)){
			
			UISmallDialog.Instance.ShowDialog(UICommon.GetString("UI_BackMainUI"), () => {
			
				UILoadingWidget.Instance.Show (UICommon.GetString ("UI_Request_LogOut"), 0.7f);		
				
				NetLogicFunc.RequestLogout();		
			});
		}
		
		AudioController.Play ("UIClick");
	}
	
	public void OnClickSettingBtn()
	{
		UISetting.S_CLOSE_STATE = UIStateManage.Instance.CurState;
		if (FishGameApp.Instance.GameState.SecneState == GameStateMgr.State.kUI) {
			
			UIStateManage.SetState (UI_STATE.SettingWindow);
		}
		else {

			UIStateManage.SetState (UI_STATE.Setting);
		}
		
		AudioController.Play ("UIClick");
	}
	
	public void OnClickHelpBtn()
	{
		UIHelp.S_CLOSE_STATE = UIStateManage.Instance.CurState;
		if (FishGameApp.Instance.GameState.SecneState == GameStateMgr.State.kUI) {
			
			UIStateManage.SetState (UI_STATE.HelpWindow);
		}
		else {

			UIStateManage.SetState (UI_STATE.Helping);
		}		
		AudioController.Play ("UIClick");
	}
	
	public void OnClickSupportBtn()
	{
		UISupport.S_CLOSE_STATE = UIStateManage.Instance.CurState;
		if (FishGameApp.Instance.GameState.SecneState == GameStateMgr.State.kUI) {
			
			UIStateManage.SetState (UI_STATE.SupportWindow);
		}
		else {
			
			UIStateManage.SetState (UI_STATE.Support);
		}
		AudioController.Play ("UIClick");
	}
	
	public void OnClickIapBtn()
	{
		UIIap.S_CLOSE_STATE = UIStateManage.Instance.CurState;
		if (FishGameApp.Instance.GameState.SecneState == GameStateMgr.State.kUI) {
			
			UIStateManage.SetState (UI_STATE.IapWindow);
		}
		else {
			
			UIStateManage.SetState (UI_STATE.IAP);
		}
		AudioController.Play ("UIClick");
	}
	
	public void OnClickVIPBtn()
	{
		UIVipWindow.S_CLOSE_STATE = UIStateManage.Instance.CurState;
		UIStateManage.SetState (UI_STATE.VIPWindow);
		AudioController.Play ("UIClick");
	}
	
	public void OnClickHuodongBtn()
	{
		// When IsHideNewIap is set, the login reward window opens in place of the event window.
		// Only that branch records a return state.
		if (FishGameApp.Instance.DataCenter.IsHideNewIap) {
			
			UILoginReward.S_CLOSE_STATE = UIStateManage.Instance.CurState;
			UIStateManage.SetState (UI_STATE.LoginReward);			
		}		
		else {
			
			UIStateManage.SetState (UI_STATE.HuodongWindow);
		}	
		AudioController.Play ("UIClick");
	}
	
	public void OnClickBuyNewGift_0Btn() {
		
		// Asks the server for gift 0. The loading widget stays up until a reply handler hides it,
		// which UIHuodong does on OnNoticeCanBuyGift.
		NetLogicFunc.RequestBuyGift(0);
		UILoadingWidget.Instance.Show (string.Empty, 0.7f);
		AudioController.Play ("UIClick");
	}
	
	public void OnClickLoginRewardBtn() {

		UILoginReward.S_CLOSE_STATE = UIStateManage.Instance.CurState;
		UIStateManage.SetState (UI_STATE.LoginReward);			
		
		AudioController.Play ("UIClick");
	}
	
	public void OnClickLeadboardBtn()
	{
		UIStateManage.SetState (UI_STATE.LeadBoardWindow);
		AudioController.Play ("UIClick");
	}
	
	public void OnClickGiftBtn() 
	{
		UIGift.S_CLOSE_STATE = UIStateManage.Instance.CurState;		
		// A scene state other than kUI or kGame leaves the UI state as it is, and only the sound
		// plays.
		if (FishGameApp.Instance.GameState.SecneState == GameStateMgr.State.kUI) {
			
			UIStateManage.SetState (UI_STATE.GiftWindow);
		}	
		else if (FishGameApp.Instance.GameState.SecneState == GameStateMgr.State.kGame) {
			
			UIStateManage.SetState(UI_STATE.Gift);
		}
		
		AudioController.Play ("UIClick");
	}
	
	public void OnClickCopyWeixin()
	{
		// Copies a fixed text through the Android SDK bridge and shows a toast only when the
		// bridge reports success.
		bool ret = UnityAndroidCommon.callStaticSdkApiwithResult<bool>("copyText" , "examplewx");
		if (ret) {
			
			UnityAndroidCommon.callStaticSdkApi ("showToastText" , UICommon.GetString ("UI_CopyWeixinSuccess"));			
		}
		AudioController.Play ("UIClick");
	}
	
	public void OnClickNews()
	{
		// Uses AddState where the other handlers use SetState.
		UIStateManage.AddState (UI_STATE.Email);
		AudioController.Play ("UIClick");
	}

	public void OnClickNotice()
	{
		// With int arguments, Random.Range(1, 10000) gives 1 to 9999, so the query changes between
		// opens. The channel is passed as a second parameter.
		string url = "http://notice.example/gamenotice?r=" + Random.Range (1, 10000) + "&channel=" + FishGameApp.GetChannel;
		string title = UICommon.GetString("UINotice");
		UIWebViewNotice.Instance.OnClickOpenWeb(title , url);
		AudioController.Play ("UIClick");
	}
	
	public void OnClickMoreGame()
	{
		UIWebViewMoreGame.Instance.OnClickOpenWeb ();
		AudioController.Play ("UIClick");
	}
}

/*
 * Login screen for returning users. Show fills the popup with saved account names from
 * AllAccountDic, preselects an entry based on the login state, and sets the welcome label. Start
 * game reads the selection. The visitor label sends a quick login, and a name that is a key in
 * m_account_list sends an account login with its stored password. Any other selection just hides
 * the loading widget. Change account returns to the first-login window.
 */
using UnityEngine;

public class UILoginSelectAccount : UIState {
	
	
	[SerializeField]
	private UILabel m_LabelWelcome;
	
	[SerializeField]
	private UIPopupList m_popupList;
	
	public LoginState m_LoginState;
	
	void Start () 
	{
		State = UI_STATE.NotFirstLoginWindow;
		base.Start();
	}
	
	public override void Show () 
	{
		base.Show ();
				
		m_LoginState = FishGameApp.Instance.DataLogin.GetLoginState ();
		
		// Cleared and refilled on every Show, so each name appears once.
		m_popupList.items.Clear ();
		foreach (string key in FishGameApp.Instance.DataLogin.AllAccountDic.Keys) {
			m_popupList.items.Add (key);
		}
		
		
		if (m_popupList.items.Count > 0) {
		
			// Any login state other than these two leaves the popup value unchanged.
			if (m_LoginState == LoginState.kAccountLogin) {

				m_popupList.value = FishGameApp.Instance.DataLogin.Account;
			}
			else if (m_LoginState == LoginState.kQuickLogin) {
				
				m_popupList.value = UICommon.GetString("UI_Login_Visitor");
			}
		}
		else {

			// With no saved accounts the visitor label is selected, even though it is not in the
			// item list.
			m_popupList.value = UICommon.GetString("UI_Login_Visitor");
		}			
				
		
		m_LoginState = FishGameApp.Instance.DataLogin.GetLoginState ();
		string loginUser = string.Empty;
		if (m_LoginState == LoginState.kAccountLogin) 
		{
			loginUser = FishGameApp.Instance.DataLogin.Account;
		}
		else if (m_LoginState == LoginState.kQuickLogin) 
		{
			// A quick-login user is welcomed as the visitor label plus the device model. Any other
			// state leaves the name empty.
			loginUser = UICommon.GetString("UI_Login_Visitor") + " " + SystemInfo.deviceModel;
		}
		m_LabelWelcome.text = UICommon.LocalizationStringFormat("UI_Login_Welcome" , loginUser);
	}
	
	public override void Hide () 
	{
		base.Hide ();
	}
	
	public void OnClickChgAccount()
	{
		SDebug.Log ("OnClickChgAccount");
		UIStateManage.SetState (UI_STATE.FirstLoginWindow);
		AudioController.Play ("UIClick");
	}
	
	public void OnClickStartGame()
	{
		UILoadingWidget.Instance.Show (string.Empty, 0.7f);		
		if (m_popupList.value == UICommon.GetString("UI_Login_Visitor")) {
			
			NetLogicFunc.RequestQuickLogin ();
		}
		else if (!string.IsNullOrEmpty (m_popupList.value) && FishGameApp.Instance.DataLogin.m_account_list.ContainsKey(m_popupList.value)) {

			FishGameApp.Instance.DataLogin.Account = m_popupList.value;
			FishGameApp.Instance.DataLogin.Password = FishGameApp.Instance.DataLogin.m_account_list[m_popupList.value];
			NetLogicFunc.RequestAccountLogin ();
		}
		else {

			UILoadingWidget.Instance.Hide ();
		}
		
		AudioController.Play ("UIClick");
	}
}

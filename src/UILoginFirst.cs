/*
 * First-login screen. Account login checks the format, stores the credentials in DataLogin and
 * then sends the login request. Quick start sends a guest login behind the loading widget. The
 * register button switches to the registration window. Hide clears both inputs, so typed
 * credentials are gone the next time the screen is shown.
 */
using UnityEngine;

public class UILoginFirst : UIState 
{
	
	[SerializeField]
	private UIInput inputAccount;
	
	[SerializeField]
	private UIInput inputPassword;	

	[SerializeField]
	private UIPopupList Ip_PopList;
	
	void Start () 
	{
		State = UI_STATE.FirstLogin;
		base.Start();
			}
	
	public override void Show () 
	{
		base.Show ();
			}

	
	public override void Hide () 
	{
		base.Hide ();

		inputAccount.value = string.Empty;
		inputPassword.value = string.Empty;
	}
	
	public void OnClickRegisterAccount()
	{
		SDebug.Log ("OnClickRegisterAccount");
		UIStateManage.SetState (UI_STATE.RegisterWindow);
		AudioController.Play ("UIClick");
	}
	
	public void OnClickAccountLogin () 
	{
		SDebug.Log ("OnClickAccountLogin");

		// Only CheckAccountFormat decides here. On failure nothing is stored or sent. Unlike quick
		// start, this path shows no loading widget.
		bool ret = NetLogicFunc.CheckAccountFormat (inputAccount.value, inputPassword.value);
		if (ret) {

			FishGameApp.Instance.DataLogin.Account = inputAccount.value;
			FishGameApp.Instance.DataLogin.Password = inputPassword.value;
			NetLogicFunc.RequestAccountLogin ();
		}
		AudioController.Play ("UIClick");
	}
	
	public void OnClickQuickStart()
	{
		SDebug.Log ("OnClickQuickStart");
		UILoadingWidget.Instance.Show (string.Empty, 0.7f);	
		NetLogicFunc.RequestQuickLogin ();
		AudioController.Play ("UIClick");
	}
}

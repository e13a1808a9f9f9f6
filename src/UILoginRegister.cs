/*
 * Registration screen. It shows the loading widget, checks the account format, stores the account
 * and password in DataLogin, checks that the two passwords match, and then sends the registration
 * request. Each early return hides the widget again. Back returns to the first-login window, and
 * Hide clears all three inputs.
 */
using UnityEngine;

public class UILoginRegister : UIState 
{
	[SerializeField]
	private UIInput inputAccount;
	
	[SerializeField]
	private UIInput inputPsw;
	
	[SerializeField]
	private UIInput inputPswConfirm;
	void Start () 
	{
		State = UI_STATE.Register;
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
		inputPsw.value = string.Empty;
		inputPswConfirm.value = string.Empty;
	}
	
	public void OnClickRegisterLogin () 
	{
		SDebug.Log ("OnClickRegisterAccount");
		UILoadingWidget.Instance.Show (string.Empty, 0.7f);
		// The credentials are written before the confirmation check, so a mismatch leaves them
		// stored even though no request is sent.
		if (NetLogicFunc.CheckAccountFormat (inputAccount.value, inputPsw.value)) {
			FishGameApp.Instance.DataLogin.Account = inputAccount.value;
			FishGameApp.Instance.DataLogin.Password = inputPsw.value;
		}
		else{
			UILoadingWidget.Instance.Hide ();
			return;
		}		
		if (inputPsw.value != inputPswConfirm.value) {
			UILoadingWidget.Instance.Hide ();
			UIPopupDialog.Instance.ShowDialog(UICommon.GetString("UI_Login_Twice_Psw_Error"));
			return;
		}
		NetLogicFunc.RequestRegisterAccount ();
		// The click sound plays only when the request is sent. Both early returns skip it.
		AudioController.Play ("UIClick");
	}
	
	public void OnClickBack()
	{
		SDebug.Log ("OnClickBack");
		UIStateManage.SetState (UI_STATE.FirstLoginWindow);
		AudioController.Play ("UIClick");
	}
}

/*
 * Checks the phone number typed twice, sends the exchange request for the option stored in
 * UIHuafeiItem.s_CurSelect, and then appends a local record of it to ExchangeHistory.
 */
using static SC_Protocol;
using UnityEngine;

public class UIHuafeiSubmit : MonoBehaviour {
	
	[SerializeField]
	private UIInput input0;
	[SerializeField]
	private UIInput input1;
	
	public void OnSubmitBtn() {
		
		AudioController.Play ("UIClick");

	    // Both entries must be exactly 11 digits.
	    ulong phoneNum;
	    // Both entries are checked for length, but only input0 is parsed. The second entry then
	    // has to match it character for character.
	    if (input0.value.Length != 11 || input1.value.Length != 11 || !ulong.TryParse(input0.value, out phoneNum))
		{
			UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.GetString("UI_PhoneNumError"));
			return;
		}
		
		if (input0.value != input1.value)
		{
			UIPopupDialog.Instance.ShowDialogOnlyOKBtn(UICommon.GetString("UI_PhoneNumError1"));
			return;
		}
		
		NetLogicFunc.RequestExchangeHuafei (UIHuafeiItem.s_CurSelect, phoneNum);
		
		ExchangeHistory.ExchangeLogInfo ehinfo = new ExchangeHistory.ExchangeLogInfo ();
		ehinfo.id = FishGameApp.Instance.DataLogin.AccountID;
		// The logged amount comes from the option index: 0 gives 10, 1 gives 30, 2 gives 50.
		ehinfo.huqfei = UIHuafeiItem.s_CurSelect * 20 + 10;
		ehinfo.tel = phoneNum.ToString ();
		// The record is stamped with local time and added right after sending, before any server
		// reply arrives.
		ehinfo.dt = System.DateTime.Now;
		ExchangeHistory.Instance.m_exchangeLogList.Add (ehinfo);
	}
	
}

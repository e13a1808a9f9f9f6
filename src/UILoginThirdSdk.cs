/*
 * Third-party login screen. Start registers the state, shows KSNormal and hides KSQQ and KSWX. The
 * normal login button hands off to the SDK manager's Login, and the WX button only plays the click
 * sound.
 */
using UnityEngine;

public class UILoginThirdSdk : UIState 
{
	
	[SerializeField]
	private GameObject KSNormal;
	
	[SerializeField]
	private GameObject KSQQ;
	
	[SerializeField]
	private GameObject KSWX;
	
	[SerializeField]
	private GameObject KS360;
	
	[SerializeField]
	private GameObject KS360Quick;
	
	
	
	void Start () 
	{
		State = UI_STATE.ThirdSDKLogin;
		base.Start();
		
		// KS360 and KS360Quick are not touched here, so they keep whatever active state they had
		// in the editor.
		KSNormal.SetActive(true);
		KSQQ.SetActive(false);
		KSWX.SetActive(false);
		KSQQ.SetActive(false);
		KSWX.SetActive(false);
			}
	
	public void OnClickThirdSdkLogin () 
	{
		SDebug.Log ("OnClickThirdSdkLogin");
		BaiduSdkMgr.Instance.Login ();
		AudioController.Play ("UIClick");
	}
	
	public void OnClickThirdSdkLoginWX () 
	{
		SDebug.Log ("OnClickThirdSdkLoginWX");
		
		AudioController.Play ("UIClick");
	}
	
	public void OnClick360QuickLogin () 
	{
	}
}

/*
 * Shop window with three views that exclude one another: the main list, an SMS purchase panel and
 * an SMS info dialog, which the click handlers switch between. Show rebuilds one UIIapItem per
 * iapInfoList entry and returns to the main view. It also hides the exchange button in review
 * mode, fills the coin and huafei labels, and subscribes to coin-sync and purchase-verification
 * events so the coin label stays current. Hide removes both handlers. Close returns to
 * S_CLOSE_STATE.
 */
using UnityEngine;
using static SC_Protocol;

public class UIIap : UIState {
	
	/// <summary>
	/// Callers set this before switching here. It stays Ready if no caller sets it.
	/// </summary>
	public static UI_STATE S_CLOSE_STATE = UI_STATE.Ready;
	
	[SerializeField]
	private UIItemStorageDerive itemStorage;
	
	[SerializeField] private GameObject duanxinObj;
	[SerializeField] private GameObject duanxinDialogObj;
	[SerializeField] private GameObject mainObj;
	
	[SerializeField] private UIUserInfo userInfo;
	[SerializeField] private UIBaseItem huafeiInfo;

	[SerializeField] private GameObject duihuanBtn;
	
	[SerializeField] private UILabel desLabel;
	
	void Start() {
		State = UI_STATE.IAP;
		base.Start();
	}
	
	public override void Show() {
		
		base.Show ();
		
		Init ();
		
		mainObj.SetActive (true);
		duanxinObj.SetActive (false);
		duanxinDialogObj.SetActive (false);

		duihuanBtn.SetActive (!FishGameApp.Instance.DataCenter.IsReview);				
		
		// Handlers are added on every Show, so Hide must run before the next Show or each handler
		// is registered twice.
		NetGameDelegate.OnSynPlayerGoldCoinEvent += this.RefeshScore;
		NetGameDelegate.OnPurchaseVerificationResultEvent += this.RefeshScore;

		userInfo.SetScore ((ulong)FishGameApp.Instance.DataCenter.GetPlayerGoldCoin ());
		huafeiInfo.SetLabel (FishGameApp.Instance.DataCenter.HuafeiCard.ToString ());
	}
	
	public override void Hide() {
		
		base.Hide ();
		
		NetGameDelegate.OnSynPlayerGoldCoinEvent -= this.RefeshScore;
		NetGameDelegate.OnPurchaseVerificationResultEvent -= this.RefeshScore;
	}
	
	private void Init() {

		int count = GameConfigure.Instance.iapInfoList.Count;
		itemStorage.ReBuild (count);

		int index = 0;		
		// index always equals i in this loop.
		for (int i = 0; i < count; i++) {
			UIIapItem item = itemStorage.m_ListObj[i].GetComponent<UIIapItem>();
			item.Init(GameConfigure.Instance.iapInfoList[index]);
					
			index ++;
		}

		// Resets the scroll view above the storage so the rebuilt list starts at its first item.
		itemStorage.transform.GetComponentInParent<UIScrollView> ().ResetPosition ();
	}
	
	private void RefeshScore(SynPlayerGoldCoin param) {
		
		// Ignores coin syncs whose GUID is not the player's own.
		if (param.m_InstanceGUID == FishGameApp.Instance.DataCenter.GetSelfGUID()) {
			
 			userInfo.SetScore (param.m_iGoldCoin);
		}
	}
	
	private void RefeshScore(PurchaseVerificationResult param) {

		// The verification result itself is not read. Coins are read again from DataCenter.
		userInfo.SetScore ((ulong)FishGameApp.Instance.DataCenter.GetPlayerGoldCoin ());
	}
	
	public void ShowDuanxinBuyUI() {
		
		mainObj.SetActive (false);
		duanxinObj.SetActive (true);
		duanxinDialogObj.SetActive (false);
	}
	
	public void OnClickCloseBtn() {

		UIStateManage.SetState (S_CLOSE_STATE);
		AudioController.Play ("UIClick");
	}
	
	public void OnClickDialogCloseBtn() {
		
		// Closing the info dialog goes back to the SMS panel, not to the main list.
		ShowDuanxinBuyUI ();
		AudioController.Play ("UIClick");
	}
	
	public void OnClickDialogShowBtn() {
		
		mainObj.SetActive (false);
		duanxinObj.SetActive (false);
		duanxinDialogObj.SetActive (true);

		AudioController.Play ("UIClick");
	}
	
	public void OnClickDuanxinCloseBtn() {
		
		mainObj.SetActive (true);
		duanxinObj.SetActive (false);
		duanxinDialogObj.SetActive (false);
		// Apart from Show, this is the only place the huafei label is refreshed.
		huafeiInfo.SetLabel (FishGameApp.Instance.DataCenter.HuafeiCard.ToString ());
		AudioController.Play ("UIClick");
	}
	
	public void OnClickDuanxinBuyBtn() {
		
		// The SMS panel buys product 0 with the flag set to true, and the other button buys it
		// with false.
		IAPCenter.Instance.IapBuy (0, true);
		AudioController.Play ("UIClick");
	}
	
	public void OnClickOtherBuyBtn() {
		
		IAPCenter.Instance.IapBuy (0, false);
		AudioController.Play ("UIClick");
	}
}

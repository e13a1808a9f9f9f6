/*
 * Event window that listens for the server's gift-purchase verdict only while it is shown,
 * subscribing in Show and unsubscribing in Hide. A success verdict goes on to the purchase through
 * IAPCenter, and a fail verdict shows an already-bought message. Close always returns to
 * RoomWindow.
 */
using UnityEngine;
using static SC_Protocol;

public class UIHuodong : UIState 
{
	public static UI_STATE S_CLOSE_STATE = UI_STATE.Ready;
	
	[SerializeField]
	private GameObject m_item1BlockObj;
	// Use this for initialization
	void Start () 
	{
		State = UI_STATE.Huodong;
		base.Start();
	}
	
	public override void Show()
	{
		base.Show ();
		
		NetGameDelegate.OnNoticeCanBuyGift += this.OnRequeBuyGiftResult ;
	}
	
	public override void Hide()
	{
		base.Hide ();
		
		NetGameDelegate.OnNoticeCanBuyGift -= this.OnRequeBuyGiftResult ;
	}
	
	private void OnRequeBuyGiftResult(NoticeCanBuyGift param)
	{
		// Hides the loading widget shown by OnClickBuyNewGift_0Btn for every reply, including
		// states that are neither success nor fail.
		UILoadingWidget.Instance.Hide ();
		if (param.m_state == NoticeCanBuyGift.State.success) {//成功
			IAPCenter.Instance.GiftBuy(param.m_index, false);
		}
		else if (param.m_state == NoticeCanBuyGift.State.fail) {//已购买过
			
			UISmallDialog.Instance.ShowDialog(UICommon.GetString("UI_GiftHaveBut"));
		}
	}
	
	public void OnClickClose(){
		UIStateManage.SetState (UI_STATE.RoomWindow);
		AudioController.Play ("UIClick");
	}
}

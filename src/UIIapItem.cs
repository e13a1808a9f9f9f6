/*
 * One shop entry. Init stores the IapInfo and fills the icon, sale tag, reward and price labels. A
 * click on an "sms" entry opens the parent UIIap's SMS panel, and any other pay type buys through
 * IAPCenter by the entry's index.
 */
using UnityEngine;

public class UIIapItem : MonoBehaviour {
	
	IapInfo iapInfo;

	[SerializeField] private UISprite icon;
	[SerializeField] private UISprite saleTag;
	
	[SerializeField] private UILabel rewardLabel;
	[SerializeField] private UILabel rmbLabel;
	[SerializeField] private UILabel saleTagLabel;
	
	[SerializeField] private AutoRotation rotation;

	public void Init(IapInfo info) {
		
		iapInfo = info;

		icon.spriteName = info.iconName;
		
		// The sale tag is hidden when it is "0" or empty.
		if (info.saleTag == "0" || string.IsNullOrEmpty (info.saleTag)) {
			saleTag.gameObject.SetActive(false);
		}
		else {
			saleTag.gameObject.SetActive(true);
			saleTagLabel.text = info.saleTag;
		}

		// The reward is shown in units of ten thousand, using integer division: 250000 shows 25
		// and 15000 shows 1.
		rewardLabel.text = UICommon.LocalizationStringFormat ("UI_Shop0", ((int)info.rewardCoin / 10000));
		rmbLabel.text = UICommon.LocalizationStringFormat ("UI_Shop1", info.costRMB);
	}
	
	public void OnClickBuyIapBtn() {
		
		if (iapInfo.payType == "sms") {

			UIIap uiIap = NGUITools.FindInParents<UIIap>(this.gameObject);
			uiIap.ShowDuanxinBuyUI();
		}
		else {
			
			IAPCenter.Instance.IapBuy ((int)iapInfo.index, false);
		}

		AudioController.Play ("UIClick");
	}
}

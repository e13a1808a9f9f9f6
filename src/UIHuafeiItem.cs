/*
 * One option in the exchange list, tied to a huafeiExchangeDic entry by its serialized index. On
 * enable it shows the required amount. On click it checks the player's HuafeiCard balance and
 * either opens the parent UIHuafei's phone input panel or shows a not-enough message.
 */
using UnityEngine;

public class UIHuafeiItem : MonoBehaviour {
	/// <summary>
	/// Index of the option last clicked with enough balance. UIHuafeiSubmit reads it when it sends
	/// the request.
	/// </summary>
	public static int s_CurSelect = 0;
	
	[SerializeField]
	private int index;
	
	[SerializeField]
	private UILabel label;
	
	void OnEnable() {
		label.text = UICommon.LocalizationStringFormat ("UI_NeedHuafeiNum", GameConfigure.Instance.huafeiExchangeDic [index].needNum);
	}
	
	public void OnClickGetHuafei() {
		
		if ((long)FishGameApp.Instance.DataCenter.HuafeiCard >= GameConfigure.Instance.huafeiExchangeDic [index].needNum) {
		
			UIHuafei huafeiUI = NGUITools.FindInParents<UIHuafei> (this.gameObject);
			huafeiUI.mainObj.SetActive (false);
			huafeiUI.inputObj.SetActive (true);
			s_CurSelect = index;
		}
		else {

			UISmallDialog.Instance.ShowDialog(UICommon.GetString("UI_NoEnoughHuafei"));			
		}
		
		AudioController.Play ("UIClick");
	}
}

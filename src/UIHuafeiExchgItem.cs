/*
 * Shows one exchange-history row by copying the given time, amount and phone-number strings into
 * its three labels.
 */
using UnityEngine;

public class UIHuafeiExchgItem : MonoBehaviour {
	
	[SerializeField]
	private UILabel timeLabel;
	[SerializeField]
	private UILabel numLabel;
	[SerializeField]
	private UILabel phoneNumLabel;
	
	public void Init(string time, string num, string phoneNum) {
		
		timeLabel.text = time;
		numLabel.text = num;
		phoneNumLabel.text = phoneNum;
	}
}

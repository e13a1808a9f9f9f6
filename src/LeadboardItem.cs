/*
 * Fills one leaderboard row from a LeadBoardData entry and its zero-based position. A missing
 * nickname is replaced with a localized placeholder, the top three rows get a medal sprite, and
 * the rank, name, ID and value labels are all set through localized format strings.
 */
using UnityEngine;
using static SC_Protocol;

public class LeadboardItem : MonoBehaviour {

 	[SerializeField]
	private UILabel rankLabel;
 	[SerializeField]
	private UILabel nameLabel;
 	[SerializeField]
	private UILabel idLabel;
 	[SerializeField]
	private UILabel valueLabel;
		
 	[SerializeField]
	private UISprite rankSprite;

	public void SetData(int index, LeadBoardData data)
	{		
		if (string.IsNullOrEmpty (data.m_NickName))
		{
			data.m_NickName = UICommon.GetString("UI_LeadBoardText_NoName");
		}	
		
		// Indexes 0 to 2 are the top three ranks, and the sprite name uses the one-based rank:
		// index 1 selects "ph_2".
		if (index <= 2) {

			rankSprite.enabled = true;
			rankSprite.spriteName = "ph_"+ (index + 1);
		}
		else {

			rankSprite.enabled = false;
		}

		rankLabel.text = UICommon.LocalizationStringFormat ("UI_LeadBoardText_Rank", (index + 1));
		nameLabel.text = UICommon.LocalizationStringFormat ("UI_LeadBoardText_Name", data.m_NickName);
		idLabel.text = UICommon.LocalizationStringFormat ("UI_LeadBoardText_ID", data.m_accountID);
		valueLabel.text = UICommon.LocalizationStringFormat ("UI_LeadBoardText_Value", data.m_value);
	    
	}
}

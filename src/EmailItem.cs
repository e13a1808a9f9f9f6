using System;
using static SC_Protocol;
using UnityEngine;

/// <summary>
/// One row of the mailbox list; index is its position in DataCenter.EmailList and is set by UIEmail
/// before Initialize.
/// </summary>
public class EmailItem : MonoBehaviour
{
	[SerializeField]
	private UISprite emailIcon;
	[SerializeField]
    private UILabel readTag;
    [SerializeField]
    private UILabel content;
    [SerializeField]
    private UILabel time;
	
	private PersonalEmailInfo m_Email;
	public int index;
	public void Initialize(PersonalEmailInfo email)
    {
		m_Email = email;
		// Any state other than UnRead counts as opened; a Read mail with a nonzero value gets
		// its own tag, every other opened state gets the third tag.
		if (email.mailState != EmailState.UnRead) //已读
        {
			emailIcon.gameObject.SetActive(false);
			readTag.gameObject.SetActive(true);

			if (email.mailState == EmailState.Read && email.value == 0)
			{
				readTag.text = UICommon.GetString("UI_Email_ReadTag");
			}
			else if (email.mailState == EmailState.Read && email.value != 0)
			{
				readTag.text = UICommon.GetString("UI_Email_ReadTag1");
			}
			else
			{
				readTag.text = UICommon.GetString("UI_Email_ReadTag2");
			}			
        }
        else //未读
        {
			emailIcon.gameObject.SetActive(true);
			readTag.gameObject.SetActive(false);
        }

		// Only the text before the first '|' is shown in the list; with no '|' the whole content
		// is used.
		string[] _strContent = email.content.Split('|');
		content.text = _strContent[0];
		time.text = email.startTime.ToString("yyyy-MM-dd HH:mm:ss");
	}

	public void OnClickDetail()
	{
		UIEmail _parent = NGUITools.FindInParents<UIEmail>(gameObject);
		_parent.ShowDetail(index);
	}
}

/*
 * Setters for a player info panel, each writing one value straight into a serialized NGUI widget,
 * with no state kept between calls. SetVIP hides the badge for level 0 and builds the sprite name
 * from the level, and SetVIPState picks the status text or hides the status object.
 */
using UnityEngine;
using static SC_Protocol;

public class UIUserInfo : MonoBehaviour 
{
	[SerializeField]
	private UILabel scoreLabel;
    [SerializeField]
    private UILabel huafeiLabel;
	[SerializeField]
	private UILabel name_label;

	[SerializeField]
	private UILabel userID_label;

	[SerializeField]
	private UILabel vip_label;
	[SerializeField]
	private UILabel vip_state_label;
	[SerializeField]
	private UISprite iconSprite;
	[SerializeField]
	private UISprite vipSprite;
	
	[SerializeField]
	private GameObject vipSpriteBackgroud;
	[SerializeField]
	private GameObject vipStateObj;

    public enum VIPState
	{
		Open,
		Upgrade,
		Hide,
	}
	public void SetUserName(string name)
	{
		name_label.text = name;
	}

	public void SetUserID(string name)
	{
		userID_label.text = name;
	}

    public void SetScore(ulong score)
	{
        scoreLabel.text = score.ToString();
	}
    public void SetHuafei(ulong huafei)
    {
        huafeiLabel.text = huafei.ToString();
    }
	public void SetIcon(string name)
	{ 			
		iconSprite.spriteName = name;
	}

	public void SetVIP(int vip)
	{
        if(vip == 0)
        {
            vipSprite.enabled = false;
            // The background and the level label are null-checked, so a panel may leave them
            // unassigned; vipSprite has no check and must be set.
            if (vipSpriteBackgroud != null)
                vipSpriteBackgroud.SetActive(false);
        }
        else
        {
            vipSprite.enabled = true;
            if (vipSpriteBackgroud != null)
                vipSpriteBackgroud.SetActive(true);
        }
        if (vip_label != null)
        {
            vip_label.text = vip.ToString();
        }		
		
		// The name is built from the level, e.g. level 3 gives "vip3_VipNew"; it is assigned even
		// for level 0, where the sprite is disabled.
		vipSprite.spriteName = "vip" + vip + "_VipNew";
	}

	public void SetVIPState(VIPState state)
	{
		if (state == VIPState.Open)
		{
			vipStateObj.SetActive(true);
			vip_state_label.text = UICommon.GetString("UIRoomStartVIP");
		}
		else if (state == VIPState.Upgrade)
		{
			vipStateObj.SetActive(true);
			vip_state_label.text = UICommon.GetString("UIRoomUpgradeVIP");
		}
		else if (state == VIPState.Hide)
		{
			// Hide only deactivates the object, so the label keeps the last text it was given.
			vipStateObj.SetActive(false);
		}
	}
}

/*
 * Shows one selectable avatar. Init sets the sprite and, when the player's highest VIP is below
 * the icon's requirement, shows an overlay with the required level; equal levels unlock it.
 * OnClickIt requests the change by index without checking that requirement.
 */
using UnityEngine;

public class UIIconItem : MonoBehaviour
{
    [SerializeField]
    private UISprite icon;
    [SerializeField]
    private UILabel iconVIP;
    [SerializeField]
    private GameObject black;

    private int index;

    public void Init(IconLock info)
    {
        index = info.index;
        icon.spriteName = info.m_iconName;

        if (FishGameApp.Instance.DataCenter.PlayerMaxVIP >= info.m_VIP)
            black.SetActive(false);
        else
        {            
            black.SetActive(true);
            iconVIP.text = UICommon.LocalizationStringFormat("UI_PlayerInfo_IconVIP", info.m_VIP);
        }
    }

    public void OnClickIt()
    {
        NetLogicFunc.RequestChgUserIcon(index);
    }
}

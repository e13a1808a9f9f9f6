/*
 * Lights the sprite on this object when some VIP level is paid for but not yet claimed. It
 * recomputes on enable and again after each purchase verification result while enabled.
 */
using UnityEngine;
using static SC_Protocol;

public class UIVipTip : MonoBehaviour
{
    private void OnEnable()
    {
        Refesh();        
        NetGameDelegate.OnPurchaseVerificationResultEvent += Refesh;
    }

    private void OnDisable()
    {
        NetGameDelegate.OnPurchaseVerificationResultEvent -= Refesh;
    }

    private void Refesh(object data = null)
    {
        if (!NetBox.ClientNetWork.Instance.IsConnected)
        {
            // While offline it returns early and leaves the sprite as it was.
            return;
        }
        var playerMaxVIP = FishGameApp.Instance.DataCenter.PlayerMaxVIP;
        var totlePurchaseNum = FishGameApp.Instance.DataCenter.TotlePurchaseNum;
        bool show = false;
        for (int i = 0; i < GameConfigure.Instance.VipCfgDic.Count; i++)
        {
            var vipData = GameConfigure.Instance.VipCfgDic[i];
            // Config index i is compared with the claimed maximum. Example: max 1, total 60 and
            // level index 1 costing 50 turns the sprite on.
            if (vipData.m_NeedRMB <= totlePurchaseNum && playerMaxVIP <= i)
            {
                show = true;
                break;
            }
        }

        if (show)
        {
            transform.GetComponent<UISprite>().enabled = true;
        }
        else
        {
            transform.GetComponent<UISprite>().enabled = false;
        }
    }
}

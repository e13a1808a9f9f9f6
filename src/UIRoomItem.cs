/*
 * One room card. Initialize fills the limit text, icon, title and boss animation prefix from a
 * RoomItemInfo. A click enters the room only when this card is centered; otherwise it asks
 * centerOnChild to center it. Entering returns if already in a room, offers the shop when coins
 * are below the limit, and for room 0 only shows a tip if the player can afford room 1. Otherwise
 * it picks a starting cannon and sends the enter request.
 */
using UnityEngine;

using static SC_Protocol;

/// <summary>
/// 房间道具
/// </summary>
public class UIRoomItem : MonoBehaviour
{
    [SerializeField]
    private UILabel limitLabel;

    [SerializeField]
    private UILabel title;

    [SerializeField]
    private UISprite icon;

    [SerializeField]
    private UIButton button;

    [SerializeField]
    private UISpriteAnimation bossAnim;

    private int m_iIndex;
    public RoomItemInfo itemInfo;
    /// <summary>
    /// Set from outside; only the card flagged as centered reacts to an enter click.
    /// </summary>
    public bool isCenter = false;
    [HideInInspector]
    public UICenterOnChild centerOnChild;

    public void Initialize(RoomItemInfo info)
    {
        itemInfo = info;
        m_iIndex = info.index;
        // E.g. an icon1 of "boss" gives the animation prefix "boss_".
        bossAnim.namePrefix = info.icon1 + "_";
        // A limit of 0 shows the next room's limit; 10000 or more is passed divided by 10000, e.g.
        // 30000 as 3; smaller limits are shown as they are.
        if (info.limit == 0)
        {
            limitLabel.text = UICommon.LocalizationStringFormat("UI_CoinLimit2", GameConfigure.Instance.roomInfoDic[m_iIndex + 1].limit);
        }
        else if(info.limit >= 10000)
        {
            limitLabel.text = UICommon.LocalizationStringFormat("UI_CoinLimit", info.limit / 10000);
        }
        else
        {
            limitLabel.text = UICommon.LocalizationStringFormat("UI_CoinLimit1", info.limit);
        }
        icon.spriteName = info.icon;
        title.text = info.name;
        
    }

    private void EnterRoom()
    {
        if (isCenter)
        {
            AudioController.Play("UIClick");
            // A room index of 0 or more means a room is already entered, so the click only plays
            // the sound.
            if (FishGameApp.Instance.GameState.CurRoomIndex >= 0)
            {
                return;
            }
            // A limit of 0 skips the coin check.
            if (itemInfo.limit > 0 && FishGameApp.Instance.DataCenter.GetPlayerGoldCoin() < itemInfo.limit)
            {
                UISmallDialog.Instance.ShowDialog(
                    UICommon.GetString("UI_NeedMoney"),
                    delegate()
                    {
                        // The current state is stored first so the shop screen can return to it.
                        UIIap.S_CLOSE_STATE = UIStateManage.Instance.CurState;
                        if (FishGameApp.Instance.GameState.SecneState == GameStateMgr.State.kUI)
                        {
                            // In the hall the IAP screen opens on the empty (Ready) state, so alone.
                            UIStateManage.SetState(UI_STATE.Ready | UI_STATE.IAP);
                        }
                        else
                        {
                            UIStateManage.SetState(UI_STATE.IAP);
                        }
                    },
                    UILayerSortingConfig.POPUP_UI_LAYER);
            }
            else if (m_iIndex == 0 && FishGameApp.Instance.DataCenter.GetPlayerGoldCoin() >= 
                GameConfigure.Instance.roomInfoDic[1].limit)
            {
                UISmallDialog.Instance.ShowDialog(
                UICommon.GetString("UI_BoomRoomTip"),
                null, UILayerSortingConfig.POPUP_UI_LAYER);
            }
            else
            {
                // Starts at count/2 - 1 of this room's cannons, e.g. 6 cannons gives index 2 and 5
                // gives 1.
                FishGameApp.Instance.GameState.CurCannonIndex = GameConfigure.Instance.roomCannonInfoDic[m_iIndex].Count / 2 - 1;
                NetLogicFunc.RequestEnterRoom(m_iIndex, (int)FishGameApp.Instance.GameState.CurCannonIndex);
            }
        }
        else if(centerOnChild != null)
        {
            centerOnChild.CenterOn(transform);
        }
    }

    public void OnClickEnterRoom()
    {
        EnterRoom();
    }
}

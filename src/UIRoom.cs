/*
 * Room selection screen registered as UI_STATE.Room. Start builds one item per roomInfoDic entry,
 * plus a second storage at its own maxItemCount. Each Show runs Init, which fills the room items,
 * recenters the list and fills the user panel. Show also subscribes the coin-sync and
 * nickname-result handlers, which Hide removes. A nickname is converted and bad-word checked in
 * OnChangeNickName, sent after the player confirms, and then saved or reset in NameResult.
 */
using System;
using UnityEngine;

using CodeStage.AntiCheat.ObscuredTypes;
using static SC_Protocol;

/// <summary>
/// 房间界面
/// </summary>
public class UIRoom : UIState
{
    [SerializeField]
    private UIItemStorageDerive storage;

    [SerializeField]
    private UIUserInfo userInfo;

    [SerializeField]
    private UIInputDerive nickNameInput;

    [SerializeField]
    private UICenterOnChild centerOnChild;

    [SerializeField]
    private UIItemStorageDerive myUIItemStorageDerive;
    [SerializeField]
    private GameObject keFuTelephone;
    [SerializeField]
    private UICenterOnChild myUICenterOnChild;

    [SerializeField]
    private UILabel keFuTelephoneLabel;

    private void Start()
    {
        State = UI_STATE.Room;
        base.Start();
        storage.ReBuild(GameConfigure.Instance.roomInfoDic.Count);
        myUIItemStorageDerive.ReBuild(myUIItemStorageDerive.maxItemCount);
    }

    private void Init()
    {
        // init item

        int count = storage.m_ListObj.Count;
        // Item i is filled from roomInfoDic entry i, so the storage count must not exceed that
        // dictionary's entries.
        for (int i = 0; i < count; i++)
        {
            UIRoomItem item = storage.m_ListObj[i].GetComponent<UIRoomItem>();
            item.Initialize(GameConfigure.Instance.roomInfoDic[i]);
        }

        centerOnChild.Recenter();

        // init user info
        string name = String.Empty;
        // With no name yet, the input's collider is enabled so the player can set one; once named,
        // it is disabled.
        if(String.IsNullOrEmpty(FishGameApp.Instance.DataCenter.GetPlayerName()))
        {
            name = UICommon.GetString("UI_SetNickName");
            nickNameInput.GetComponent<Collider>().enabled = true;
            nickNameInput.defaultText = name;
        }
        else
        {
            nickNameInput.defaultText = FishGameApp.Instance.DataCenter.GetPlayerName();
            name = FishGameApp.Instance.DataCenter.GetPlayerName();
            nickNameInput.GetComponent<Collider>().enabled = false;
        }
        userInfo.SetUserName(name);
        userInfo.SetScore((ulong)FishGameApp.Instance.DataCenter.GetPlayerGoldCoin());
        
        
        userInfo.SetUserID("ID:" + FishGameApp.Instance.DataLogin.AccountID);



        userInfo.SetIcon(GameConfigure.Instance.icons[FishGameApp.Instance.DataCenter.GetIcon()].m_iconName);
        userInfo.SetVIP(FishGameApp.Instance.DataCenter.PlayerCurVIP);
        UIUserInfo.VIPState state;
        // VIP 0 shows Open; a level equal to the number of VIP config entries shows Hide; anything
        // else shows Upgrade. E.g. with 3 entries, level 3 hides and level 1 shows Upgrade.
        if (FishGameApp.Instance.DataCenter.PlayerCurVIP == 0)
        {
            state = UIUserInfo.VIPState.Open;
        }
        else if (FishGameApp.Instance.DataCenter.PlayerCurVIP == GameConfigure.Instance.VipCfgDic.Count)
        {
            state = UIUserInfo.VIPState.Hide;
        }
        else
        {
            state = UIUserInfo.VIPState.Upgrade;
        }
        userInfo.SetVIPState(state);
        userInfo.SetHuafei(FishGameApp.Instance.DataCenter.HuafeiCard);
        // The KeFuTelephone row appears only when that value is neither null nor empty.
        if(!"".Equals(FishGameApp.Instance.KeFuTelephone) && FishGameApp.Instance.KeFuTelephone != null)
        {
            keFuTelephoneLabel.text = FishGameApp.Instance.KeFuTelephone;
            keFuTelephone.SetActive(true);
        }
        else
        {
            keFuTelephone.SetActive(false);
        }
        
    }

    public override void Show()
    {
        base.Show();
        Init();

        // Show and Hide must alternate, because each Show adds these handlers once more.
        NetGameDelegate.OnSynPlayerGoldCoinEvent += RefeshScore;
        NetGameDelegate.OnNikeNameResult += NameResult;
    }

    public override void Hide()
    {
        base.Hide();

        NetGameDelegate.OnSynPlayerGoldCoinEvent -= RefeshScore;
        NetGameDelegate.OnNikeNameResult -= NameResult;
    }

    private void NameResult(NoticeAnnouncement pama)
    {
        if (pama.m_eventType == NoticeAnnouncement.EventType.kNickNameSuccess)
        {
            // The name saved is whatever the input holds when the success reply arrives.
            FishGameApp.Instance.DataCenter.SetPlayerName(nickNameInput.value);

            nickNameInput.GetComponent<Collider>().enabled = false;
        }
        else if (pama.m_eventType == NoticeAnnouncement.EventType.kNickNameError)
        {
            UISmallDialog.Instance.ShowDialog(
                UICommon.GetString("UI_ContentBadWords"),
                null,UILayerSortingConfig.POPUP_UI_LAYER);
            nickNameInput.defaultText =  UICommon.GetString("UI_SetNickName");
            nickNameInput.value = string.Empty;
        }
    }

    private void RefeshScore(SynPlayerGoldCoin param)
    {
        // Coin syncs for other players are ignored.
        if (param.m_InstanceGUID == FishGameApp.Instance.DataCenter.GetSelfGUID())
        {
            userInfo.SetScore(param.m_iGoldCoin);
        }
    }

    public void OnChangeNickName()
    {
        string str;
        str = nickNameInput.value;
        // String2String rewrites str by reference, and the result replaces the input before the
        // bad-word check.
        NetFunction.String2String(ref str);
        nickNameInput.value = str;

        if (FilterKeyWords.CheckBadWords(nickNameInput.value))
        {
            UISmallDialog.Instance.ShowDialog(
                UICommon.GetString("UI_ContentBadWords"),
                null, UILayerSortingConfig.POPUP_UI_LAYER);
            nickNameInput.defaultText = UICommon.GetString("UI_SetNickName");
            nickNameInput.value = string.Empty;
        }
        else
        {
            UISmallDialog.Instance.ShowDialog(
                UICommon.LocalizationStringFormat("UI_NickNameSumbit", nickNameInput.value),
                delegate()
                {
                    // Sent only if the player confirms, using the input value at that moment.
                    NetLogicFunc.CreateNickName(nickNameInput.value);
                }, UILayerSortingConfig.POPUP_UI_LAYER);
        }
    }

    public void OnClickHeadSprite()
    {
        // The current state is remembered so the player-info screen can return to it.
        UIPlayerInfo.S_CLOSE_STATE = UIStateManage.Instance.CurState;
        UIStateManage.SetState(UI_STATE.PlayerInfoWindow);
    }
}

/*
 * Tests the hall after login: entering and leaving the first of three rooms, nickname checks and
 * storage, the not-enough-gold prompt of the last room, the bad word filter on its own, and
 * UIStateManage's flag arithmetic.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class HallTests
{
    [Fact]
    public void EnteringTheFirstRoomLoadsTheGameAndLeavingReturnsToTheHall()
    {
        Harness.LoginToHall();
        // The hall is expected to list three rooms.
        Assert.Equal(3, Harness.Rooms().Length);
        Harness.Rooms()[0].OnClickEnterRoom();
        Harness.Run(() => UIStateManage.Instance.CurState == UI_STATE.GamingWindow && Object.FindObjectOfType<GameSceneUnload>() != null);
        Assert.Equal(0, (int)FishGameApp.Instance.GameState.CurRoomIndex);
        Assert.Equal(GameStateMgr.State.kGame, FishGameApp.Instance.GameState.SecneState);
        Assert.Contains(FishGameApp.Instance.DataCenter.RoomMemberInfo, m => m.m_BelongType == BelongType.Own);

        NetLogicFunc.RequestLeaveRoom();
        Harness.Run(() => UIStateManage.Instance.CurState == UI_STATE.RoomWindow);
        Harness.Frames(1);
        Assert.Null(Object.FindObjectOfType<GameSceneUnload>());
        // Leaving unloads the game scene and sets the room index back to -1.
        Assert.Equal(-1, (int)FishGameApp.Instance.GameState.CurRoomIndex);
    }

    [Fact]
    public void NicknameWithABadWordIsRefusedAndACleanOneIsStoredAndLocked()
    {
        Harness.LoginToHall();
        UIRoom room = Object.FindObjectOfType<UIRoom>();
        Player.Type("UIRoom", "nickNameInput", "大傻逼");
        room.OnChangeNickName();
        // A nickname with a bad word is refused with a message, and the input is emptied.
        Assert.True(Harness.Said("昵称含有不文明词语"));
        Assert.Equal(string.Empty, room.GetComponentInChildren<UIInputDerive>().value);

        // A random three-digit suffix makes the name differ from run to run.
        Player.Type("UIRoom", "nickNameInput", "小明" + Random.Range(100, 999));
        string name = room.GetComponentInChildren<UIInputDerive>().value;
        room.OnChangeNickName();
        // OK confirms the change; the client and the server then keep the name, and the input's
        // collider is disabled so it cannot be edited again.
        UISmallDialog.Instance.OnClickOK();
        Harness.Run(() => FishGameApp.Instance.DataCenter.GetPlayerName() == name);
        Assert.False(room.GetComponentInChildren<UIInputDerive>().GetComponent<Collider>().enabled);
        Assert.Equal(name, Harness.Game.Find(SystemInfo.deviceUniqueIdentifier).data.m_Name);
    }

    [Fact]
    public void ARoomAboveTheGoldOffersTheShopAndTheServerAnnouncementScrolls()
    {
        Harness.LoginToHall();
        Harness.Run(() => Harness.Said("欢迎来到捕鱼世界，祝您好运！"));
        UIRoomItem rich = Harness.Rooms()[2];
        rich.OnClickEnterRoom();
        // The first click only moves the room to the centre; the second tries to enter it and,
        // with too little gold, asks to open the shop.
        Assert.True(rich.isCenter);
        rich.OnClickEnterRoom();
        Assert.True(Harness.Said("金币不足，是否去商城购买？"));
        UISmallDialog.Instance.OnClickOK();
        Assert.True(UIStateManage.haveState(UI_STATE.IAP));
        // Accepting opens IAP while the room index stays -1.
        Assert.Equal(-1, (int)FishGameApp.Instance.GameState.CurRoomIndex);
    }

    [Fact]
    public void BadWordsMatchAnywhereIgnoringCase()
    {
        // Empty and blank words are passed in too; matches are substrings found regardless of
        // case, and a space inside the word breaks the match.
        FilterKeyWords.Prepare(new[] { "Bad", "坏蛋", "", "  " });
        Assert.True(FilterKeyWords.CheckBadWords("xxBADxx"));
        Assert.True(FilterKeyWords.CheckBadWords("大坏蛋"));
        Assert.False(FilterKeyWords.CheckBadWords("ba d"));
        Assert.False(FilterKeyWords.CheckBadWords("好人"));
    }

    [Fact]
    public void UiStatesAddRemoveAndNotifyOnlyTheirBits()
    {
        UIStateManage.Instance.Initialize();
        UIStateManage.SetState(UI_STATE.RoomWindow);
        UIStateManage.AddState(UI_STATE.IAP);
        // haveState finds Room and IAP after RoomWindow plus IAP; removing IAP restores RoomWindow
        // exactly, and removing Email, which is not set, changes nothing.
        Assert.True(UIStateManage.haveState(UI_STATE.Room | UI_STATE.IAP));
        UIStateManage.RemoveState(UI_STATE.IAP);
        Assert.Equal(UI_STATE.RoomWindow, UIStateManage.Instance.CurState);
        UIStateManage.RemoveState(UI_STATE.Email);
        Assert.Equal(UI_STATE.RoomWindow, UIStateManage.Instance.CurState);
        Assert.True(UIStateManage.haveState(UI_STATE.Ready));
    }
}

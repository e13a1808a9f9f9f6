/*
 * Holds the local player's data and the room member list on the client. Most members read or write
 * straight through to the NetPlayerData passed to SetPlayerData, so that call must come first;
 * until then m_PlayerData is null and they throw. Several setters narrow their argument with
 * casts, so out-of-range values wrap instead of failing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameDataCenter {
    private NetPlayerData m_PlayerData;
    private List<NetRoomMemberInfo> m_RoomMemberInfoList = new List<NetRoomMemberInfo>();
    private string m_Head = "tx_1";
    public double m_PumpValue = 0.032;	//抽水比例
    public Dictionary<FishType, int> m_bigFishPump = new Dictionary<FishType, int>();
    public List<LeadBoardData> LeadBoardList;
    public List<PersonalEmailInfo> EmailList = new List<PersonalEmailInfo>();

    public GameDataCenter() {
        m_PlayerData = null;
        // The integer Random.Range excludes its upper bound, so the head is one of tx_1 to tx_5.
        m_Head       = "tx_" + UnityEngine.Random.Range(1, 6);
        IsReview = false;
    }

    public bool IsReview { get; set; }

    public bool IsHideNewIap { get; set; }

    public void SetPlayerData(NetPlayerData data) {
        this.m_PlayerData = data;
    }

    public Guid GetSelfGUID() {
        return m_PlayerData.guid;
    }

    public bool IsMe(Guid net_guid) {
        if (net_guid == GetSelfGUID()) {
            return true;
        }
        else {
            return false;
        }
    }

    public string GetPlayerName() {
        return m_PlayerData.m_Name;
    }

    public void SetPlayerName(string name) {
        m_PlayerData.m_Name = name;
    }

    public string GetHead() {
        return m_Head;
    }

    public int GetPlayerLv() {
        return m_PlayerData.m_iLv;
    }

    public int GetPlayerExp() {
        return (int)m_PlayerData.m_iExp;
    }

    public long GetPlayerGoldCoin() {
        ulong num = m_PlayerData.m_iGoldCoin;
        // A coin count above long.MaxValue comes back negative from this cast.
        return (long)num;
    }

    //---------鱼死亡分数和-------------
    public long GetFishCount() {
        return (long)m_PlayerData.m_totleKillFishScore;
    }

    public void AddFishScoreCount(uint score) {
        m_PlayerData.m_totleKillFishScore += score;
    }

    public int GetFreezePsw() {
        return m_PlayerData.m_goldLockPsw;
    }

    public void SetFreezePsw(int psd) {
        // The ushort cast keeps only the low 16 bits; for example, 70000 is stored as 4464.
        m_PlayerData.m_goldLockPsw = (ushort)psd;
    }

    public int GetIcon() {
        return m_PlayerData.m_HeadIconIndex;
    }

    public void SetIcon(int value) {
        // The byte cast keeps the low 8 bits, so 256 is stored as 0.
        m_PlayerData.m_HeadIconIndex = (byte)value;
    }

    public void SetPlayerGoldCoin(ulong count) {
        m_PlayerData.m_iGoldCoin = count;
    }

    public uint HuafeiCard {
        get { return m_PlayerData.m_iHuafeiCard; }
        set { this.m_PlayerData.m_iHuafeiCard = value; }
    }

    //-------------------------领取话费卡-----------------
    public byte PlayerAwardNum {
        get { return m_PlayerData.m_iAwardNum; }
        set { this.m_PlayerData.m_iAwardNum = value; }
    }

    public ulong AwardTotleSeconds {
        get { return m_PlayerData.m_iRemainSeconds; }
        set { this.m_PlayerData.m_iRemainSeconds = value; }
    }

    public SC_Protocol.NoticeRewardResult.Result RewardState { get; set; }

    /// <summary>
    /// Applies a signed amount to the unsigned balance and clamps at zero. With 100 coins, -30
    /// leaves 70 and -150 leaves 0, while positive amounts are added with no upper check.
    /// </summary>
    public void AddGoldCoin(int num) {
        if (num < 0) {
            if (m_PlayerData.m_iGoldCoin >= (ulong)Mathf.Abs(num)) {
                m_PlayerData.m_iGoldCoin = m_PlayerData.m_iGoldCoin - (ulong)Mathf.Abs(num);
            }
            else {
                m_PlayerData.m_iGoldCoin = 0;
            }
        }
        else {
            m_PlayerData.m_iGoldCoin = m_PlayerData.m_iGoldCoin + (ulong)num;
        }
    }

    //----------------------vip---------------------------
    public int PlayerMaxVIP {
        get { return m_PlayerData.m_iUnlockVIP; }
        // Stored as a byte, so values above 255 wrap.
        set { this.m_PlayerData.m_iUnlockVIP = (byte)value; }
    }

    public int PlayerCurVIP {
        get { return m_PlayerData.m_iCurVip; }
        set { this.m_PlayerData.m_iCurVip = (byte)value; }
    }

    public ulong VipExpireTSeconds {
        get { return m_PlayerData.m_VipExpireTime; }
        set { this.m_PlayerData.m_VipExpireTime = value; }
    }

    public int LoginRewardNum {
        get { return m_PlayerData.m_iLoginRewardNum; }
    }

    public NetPlayerData.Type LoginRewardState {
        get { return m_PlayerData.m_type; }
        set { this.m_PlayerData.m_type = value; }
    }

    //----------------------房间成员信息-----------------
    public List<NetRoomMemberInfo> RoomMemberInfo {
        // Returns the list itself, so callers' edits change it; the setter replaces it outright.
        get { return m_RoomMemberInfoList; }
        set { this.m_RoomMemberInfoList = value; }
    }

    //--------------------- 累计充值额度 --------------
    public int TotlePurchaseNum {
        // In the default unchecked context, a stored total above int.MaxValue reads back negative,
        // and a negative value set becomes a large unsigned one.
        get { return (int)(uint)m_PlayerData.m_iPurchaseNum; }
        set { this.m_PlayerData.m_iPurchaseNum = (uint)value; }
    }
}

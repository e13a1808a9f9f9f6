/*
 * Holds one room member's seat, avatar, name, VIP level, plus cannon and gold in obscured types.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;


//! 房间信息
public class NetRoomMemberInfo
{
    //! 进房间ID
    public Guid net_guid;
    //! 头像索引
    public byte m_Index;
    public BelongType m_BelongType;//! 位置索引
    //! 用户姓名
    public string m_name;
    public ObscuredULong m_iGoldCoin;
    //! 炮的ID
    public ObscuredByte m_iCannonIndex;
    //! vip等级
    public byte m_VipLv = 0;
}

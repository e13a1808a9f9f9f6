using System;
using CodeStage.AntiCheat.ObscuredTypes;

//! 角色数据
public class NetPlayerData
{
    /// <summary>
    /// The values are set explicitly, so each member keeps its number even if the list is
    /// reordered; HaveGet is 0 and is the default for m_type.
    /// </summary>
    public enum Type
    {
        HaveGet = 0,//!已经领取
        NewStart = 1,//!从第一天开始
        ContinutGet = 2,//!没有领取
    }

    //! 全球唯一标识符
    public Guid guid;
    //! 角色名字
    public string m_Name;
    //! 角色经验
    public uint m_iExp;
    //! 玩家等级
    public ushort m_iLv = 1;
    //! 金币个数
    public ObscuredULong m_iGoldCoin = 5000;
    //! 解锁VIP等级
    public byte m_iUnlockVIP;
    //! 玩家当前到达的VIP等级
    public ObscuredByte m_iCurVip = 0;
    //! 话费卡
    public ObscuredUInt m_iHuafeiCard;
    //! VIP奖励领取次数
    public byte m_iAwardNum;
    //! 下一笔赋税剩余时间
    public ulong m_iRemainSeconds;
    //! 登录持续天数
    public byte m_iLoginRewardNum;
    //! 登录领取的真实时间(DateTime格式)(服务器给客户端)
    public DateTime m_LoginRewardDT = new DateTime();
    //! VIP奖励领取类型
    public Type m_type;
    //! VIP到期剩余时间
    public ulong m_VipExpireTime;
    //! 总计消费
    public ObscuredUInt m_iPurchaseNum = 0;
    //! 总计消耗的金币数量 每消耗五万还返回0.01金币  
    public ulong m_totleKillFishScore;
    //! 金币密码
    public ushort m_goldLockPsw;
    //! 头像索引
    public byte m_HeadIconIndex;
}

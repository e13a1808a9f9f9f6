using System;

//! 赋税信息
public class TaxCollectionData
{
    //! 离下一笔赋税收取时间
    public uint m_leftSecond;
    //! 每日赋税剩余次数
    public byte m_iLeftNum = 10;
    //! VIP每日福利赋税剩余次数
    public byte m_iVipLeftNum = 5;
}

//! 排行榜数据
public class LeadBoardData
{
    //! 角色唯一标识
    public ulong m_accountID;
    //! 昵称
    public string m_NickName;
    //! 数值
    public ulong m_value;
}

//! 邮件内容
public class BaseEmailInfo
{
    //! 邮件ID
    public ulong EmailID;
    //! 开始时间
    public DateTime startTime;
    //! 结束时间
    public DateTime endTime;
    //! 奖励金币数量
    public uint value;
    //! 内容
    public string content = string.Empty;
}

//! 私人邮件
public class PersonalEmailInfo : BaseEmailInfo
{
    //! 角色ID
    public ulong AccountID;
    //! 邮件状态
    public EmailState mailState;
    //! 系统邮件ID
    public ulong SysEmailID;
}

using System;

//! 账户数据
public class NetAccountData
{
    //! 全球唯一标识符
    public Guid guid;
    //! 账号
    public string m_account;
    //! 密码
    public string m_password;
    //! 渠道编号
    public string m_channel;
    //! 设备ID
    public string m_deviceID;
}

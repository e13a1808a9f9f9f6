

//! NPC信息
public class NetNpcData
{
    //! 唯一标识
    public uint m_Id;
    //! 经验值
    public uint m_iExp;//!等级是换算出来的
    //! 品质
    public byte m_iQuality = 1;
    //! 等级
    public byte m_iLv = 1;
    //! 技能个数
    public uint[] m_skillIds = new uint[2];
}

/// <summary>
/// Item record; quality and level start at 1, as in NetNpcData, and the count starts at 0.
/// </summary>
public class NetItemData
{
    //! 唯一标识
    public ulong m_instanceID;
    //! 唯一标识
    public uint m_Id;
    //! 品质
    public byte m_iQuality = 1;
    //! 等级
    public byte m_iLv = 1;
    //! 数量
    public ushort m_iNum;
    //! 类型
    public byte m_bagType;
}

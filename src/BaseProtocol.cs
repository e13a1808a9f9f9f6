/// <summary>
/// Base for every message type: keeps the command code in its head and prefixes that head onto the
/// body a subclass has built.
/// </summary>
public class BaseProtocol
{
    protected MakePacket m_head = new MakePacket();

    public BaseProtocol(byte cmd)
    {
        m_head.m_CMD = cmd;
    }

    /// <summary>
    /// 写入包头
    /// </summary>
    protected void MakePacket(PackPacket pk)
    {
        m_head.WriteHead(pk);
    }

    public virtual PackPacket Pack()
    {
        return null;
    }

    public virtual bool UnPack(byte[] byte_list)
    {
        return false;
    }
}

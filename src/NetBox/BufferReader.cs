/*
 * Reads integers from a byte array at a movable Offset. Each Pop checks the bounds first and
 * advances Offset only on success. SetData resets Offset to 0.
 */
using System;

namespace NetBox
{
    /// <summary>
    /// 顺序读取缓冲区 (小端, 与 UnPackPacket 相同), 可设置读取位置; 数据不够时返回 false
    /// </summary>
    public class BufferReader
    {
        private byte[] m_data = new byte[0];

        public int Offset { get; set; }

        public void SetData(byte[] data)
        {
            m_data = data;
            Offset = 0;
        }

        public bool PopUInt16(ref UInt16 val)
        {
            // E.g. with 7 bytes and Offset 6, PopUInt16 would need bytes 6 and 7, so it fails and
            // leaves val and Offset unchanged.
            if (Offset < 0 || m_data.Length < Offset + 2)
                return false;
            val = BufferUtils.WatchUInt16(m_data, Offset);
            Offset += 2;
            return true;
        }

        public bool PopUInt32(ref UInt32 val)
        {
            if (Offset < 0 || m_data.Length < Offset + 4)
                return false;
            val = BufferUtils.WatchUInt32(m_data, Offset);
            Offset += 4;
            return true;
        }
    }

    /// <summary>
    /// ParsePacket.Parse 的返回值; ClientNetWork 读 1 为包完整且已到末尾, 2 为包完整且后面还有数据
    /// </summary>
    public enum PacketErrorCode
    {
        PACKET_NOT_FULL = 1,
        PACKET_CHECK_OK = 2,
        PACKET_ERROR = 3,
        PACKET_DEFRAGMENT = 4,
    }
}

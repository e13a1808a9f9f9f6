/*
 * Reads values back from a received byte array through a cursor that starts at zero and advances
 * by the size of each value read. Each read first checks that enough bytes remain. If not, it
 * returns false without moving the cursor or writing its output, so callers stop at the first
 * short field.
 */
using System;

public class UnPackPacket
{
        public UnPackPacket(byte[] byte_list)
        {
            this.byte_data = byte_list;
        }


        /// <summary>
        /// 封包检查,防止非法访问
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        private bool CheckPacket(int length)
        {
            // For example, a 5-byte array with the cursor at 4 allows a 1-byte read but rejects a
            // 2-byte one.
            if (byte_data.Length < CURRENT_POSITION + length)
            {
                return false;
            }

            return true;
        }



        public bool PopByte(ref byte val)
        {
            if (false == CheckPacket(1))
            {
                return false;
            }
            val = byte_data[CURRENT_POSITION++];
            return true;
        }

        public bool PopUInt16(ref UInt16 val)
        {
            if (false == CheckPacket(2))
                return false;

            if (m_little_ending)
            {
                // Little-endian: the bytes 34 12 give 0x1234.
                val = (UInt16)((Convert.ToUInt16(byte_data[CURRENT_POSITION + 1]) << 8) | Convert.ToUInt16(byte_data[CURRENT_POSITION + 0]));
            }
            else
            {
                val = (UInt16)((Convert.ToUInt16(byte_data[CURRENT_POSITION + 0]) << 8) | Convert.ToUInt16(byte_data[CURRENT_POSITION + 1]));
            }
            CURRENT_POSITION += 2;
            return true;
        }

        public bool PopUInt32(ref UInt32 val)
        {
            if (false == CheckPacket(4))
                return false;

            if (m_little_ending)
            {
                val = (UInt32)((Convert.ToUInt32(byte_data[CURRENT_POSITION + 3]) << 24) | (Convert.ToUInt32(byte_data[CURRENT_POSITION + 2]) << 16) | (Convert.ToUInt32(byte_data[CURRENT_POSITION + 1]) << 8) | Convert.ToUInt32(byte_data[CURRENT_POSITION + 0]));
            }
            else
            {
                val = (UInt32)((Convert.ToUInt32(byte_data[CURRENT_POSITION + 0]) << 24) | (Convert.ToUInt32(byte_data[CURRENT_POSITION + 1]) << 16) | (Convert.ToUInt32(byte_data[CURRENT_POSITION + 2]) << 8) | Convert.ToUInt32(byte_data[CURRENT_POSITION + 3]));
            }

            CURRENT_POSITION += 4;
            return true;
        }

        /// <summary>
        /// All 8 bytes are checked up front, so neither inner read can fail partway. In
        /// little-endian the first four bytes are the low half, so 01 00 00 00 02 00 00 00 gives
        /// 0x0000000200000001.
        /// </summary>
        public bool PopUInt64(ref UInt64 val)
        {
            if (false == CheckPacket(8))
                return false;
            uint bone = 0;
            uint bSec = 0;
            if (m_little_ending)
            {
                this.PopUInt32(ref bSec);
                this.PopUInt32(ref bone);
            }
            else
            {
                this.PopUInt32(ref bone);
                this.PopUInt32(ref bSec);
            }
            UInt64 otow = bone;
            val = (otow << 32) + bSec;
            return true;
        }

        /// <summary>
        /// val must already hold at least len elements; the bytes are copied into it in place
        /// rather than into a new array.
        /// </summary>
        public bool PopByteArray(ref byte[] val, int len)
        {
            if (false == CheckPacket(len))
                return false;

            for (int i = 0; i != len; ++i)
            {
                val[i] = byte_data[CURRENT_POSITION + i];
            }
            CURRENT_POSITION += len;
            return true;
        }

        private byte[] byte_data;//源数据
        /// <summary>
        /// Starts at zero by default, so reading always begins at the first byte of byte_data.
        /// </summary>
        private int CURRENT_POSITION;//解开位置
        private bool m_little_ending = true;//是小端true还是大端false
}

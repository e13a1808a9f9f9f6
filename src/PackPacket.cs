/*
 * Collects outgoing bytes in a growable list. Numbers are appended little-endian by default, byte
 * arrays are cut or zero-padded to a given width, and the result can be read as the live list or
 * as a copied array.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 内存大小端一致
/// 封装数据操作函数
/// </summary>

public class PackPacket
{
        public PackPacket()
        {
            tmp_byte_list = new List<byte>();
        }

        /// <summary>
        /// 获取直接的数据
        /// </summary>
        /// <returns></returns>
        public List<byte> GetBytes()
        {
            return tmp_byte_list;
        }

        /// <summary>
        /// 获取BYTE[]数据
        /// </summary>
        /// <returns></returns>
        public byte[] ByteArray()
        {
            byte[] tmp = new byte[tmp_byte_list.Count];
            tmp_byte_list.CopyTo(tmp, 0);
            return tmp;
        }

        /// <summary>
        /// 得到长度
        /// </summary>
        public int Length
        {
            get { return tmp_byte_list.Count; }
        }

        public bool PushByte(byte by)
        {
            tmp_byte_list.Add(by);
            return true;
        }

        public bool PushUInt16(ushort Num)
        {
            // For example, 0x1234 goes out as 34 12 in little-endian and as 12 34 otherwise.
            if (m_little_ending)
            {
                tmp_byte_list.Add((byte)((Num & 0xff) & 0xff));
                tmp_byte_list.Add((byte)(((Num & 0xff00) >> 8) & 0xff));
            }
            else
            {
                tmp_byte_list.Add((byte)(((Num & 0xff00) >> 8) & 0xff));
                tmp_byte_list.Add((byte)((Num & 0xff) & 0xff));
            }
            return true;
        }

        public bool PushUInt32(UInt32 Num)
        {
            if (m_little_ending)
            {
                tmp_byte_list.Add((byte)((Num & 0xff) & 0xff));
                tmp_byte_list.Add((byte)(((Num & 0xff00) >> 8) & 0xff));
                tmp_byte_list.Add((byte)(((Num & 0xff0000) >> 16) & 0xff));
                tmp_byte_list.Add((byte)(((Num & 0xff000000) >> 24) & 0xff));
            }
            else
            {
                tmp_byte_list.Add((byte)(((Num & 0xff000000) >> 24) & 0xff));
                tmp_byte_list.Add((byte)(((Num & 0xff0000) >> 16) & 0xff));
                tmp_byte_list.Add((byte)(((Num & 0xff00) >> 8) & 0xff));
                tmp_byte_list.Add((byte)((Num & 0xff) & 0xff));
            }
            return true;
        }

        /// <summary>
        /// Splits the value into two 32-bit halves. Little-endian pushes the low half first, so all
        /// eight bytes run from least to most significant.
        /// </summary>
        public bool PushUInt64(UInt64 Num)
        {
            uint o1 = (uint)(Num >> 32);
            uint o2 = (uint)(Num & 0x00000000ffffffff);
            if (m_little_ending)
            {
                this.PushUInt32(o2);
                this.PushUInt32(o1);
            }
            else
            {
                this.PushUInt32(o1);
                this.PushUInt32(o2);
            }

            return true;
        }

        /// <summary>
        /// Always appends exactly length bytes: a longer buf is cut, and a shorter one is followed
        /// by zeros. For example, 3 bytes with length 16 give those 3 bytes and then 13 zeros.
        /// </summary>
        public bool PushByteArray(byte[] buf, int length)
        {
            if (buf.Length >= length)
            {
                for (int i = 0; i != length; ++i)
                {
                    tmp_byte_list.Add(buf[i]);
                }
            }
            else
            {
                for (int i = 0; i != buf.Length; ++i)
                {
                    tmp_byte_list.Add(buf[i]);
                }

                byte[] temp = new byte[length - buf.Length];
                temp.Initialize();
                for (int j = 0; j < temp.Length; j++)
                {
                    tmp_byte_list.Add(temp[j]);
                }
                
                
            }
            return true;
        }

        private List<byte> tmp_byte_list;
        //是小端true还是大端false,大内存机或者跨平台通讯需要用到
        private bool m_little_ending = true;
}

/*
 * Builds the 10-byte head (body length 4, command 2, frame number 4, little-endian) and inserts it
 * in front of a body already in a PackPacket.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class MakePacket
{
        public UInt32 m_Length = 0;/* 包长度 */
        public UInt16 m_CMD = 0; /*操作码 */
        /// <summary>
        /// Static, so one frame counter is shared by every message and goes up by one with each
        /// WriteHead.
        /// </summary>
        public static UInt32 m_flag = 0;//帧序号
        public byte[] m_data;/*发包数据结构*/
        //获取包头字节长度
        public readonly UInt16 HeadLength = (4 + 2 + 4);//发送的时候包头固定内容长度
        public MakePacket()
        {  }

        //打包
        public void WriteHead(PackPacket pk)
        {
            List<byte> list = pk.GetBytes();
            this.m_Length = (UInt16)(HeadLength + (UInt16)list.Count);
            PackPacket pktmp = new PackPacket();
            pktmp.PushUInt32((UInt32)pk.Length);

            pktmp.PushUInt16(this.m_CMD);
            pktmp.PushUInt32(m_flag);
            m_flag++;

            // GetBytes returns the packet's own list, so this insertion changes pk in place and it
            // now starts with the head.
            list.InsertRange(0, pktmp.GetBytes());
        }
}

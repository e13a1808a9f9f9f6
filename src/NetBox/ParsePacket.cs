/*
 * Takes one message from a received buffer at offset. It reads the 10-byte head, copies the body
 * into data, and reports through PacketErrorCode whether the buffer is short, malformed or
 * complete.
 */
using System;
using UnityEngine;

namespace NetBox
{

    public class ParsePacket
    {
        public const int HeadLength = 10;//包头长度
        public UInt32 length;//4个字节存放包体长度
        public UInt16 cmd;//2个字节存放消息类型：用于区别不同的消息
        public UInt32 flag;//4个字节：标记帧序号
        public byte[] data;

        public ParsePacket() { }

        public int Parse(byte[] bytes, int offset = 0)
        {
            if (bytes.Length - offset < HeadLength)
            {
                Debug.Log("Packet Length Error!");
                return (int)PacketErrorCode.PACKET_DEFRAGMENT;
            }
            BufferReader br = new BufferReader();
            br.SetData(bytes);
            br.Offset = offset;
            if (false == br.PopUInt32(ref length))
            {
                Debug.Log("Packet Head Parse Error!");
                return (int)PacketErrorCode.PACKET_ERROR;
            }
            if (false == br.PopUInt16(ref cmd))
            {
                Debug.Log("Packet Head Parse Error!");
                return (int)PacketErrorCode.PACKET_ERROR;
            }
            if (false == br.PopUInt32(ref flag))
            {
                Debug.Log("Packet Head Parse Error!");
                return (int)PacketErrorCode.PACKET_ERROR;
            }
            // length counts the body only, so a 20-byte body needs 30 bytes from offset; with
            // fewer, it returns PACKET_DEFRAGMENT before copying.
            if (bytes.Length - offset < HeadLength + length)
            {
                return (int)PacketErrorCode.PACKET_DEFRAGMENT;
            }
            data = new byte[length];
            Array.Copy(bytes, HeadLength + offset, data, 0, data.Length);
            // With offset 0 and length 20, 40 or more bytes give CHECK_OK, and 30 to 39 give
            // PACKET_NOT_FULL; data is filled in both cases.
            if (bytes.Length >= length + 10 + 10 + offset)
            {
                return (int)PacketErrorCode.PACKET_CHECK_OK;
            }
            return (int)PacketErrorCode.PACKET_NOT_FULL;

        }
    }
}

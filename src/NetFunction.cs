/*
 * Helpers for moving strings in and out of fixed-size UTF-8 byte buffers, joining packed packets
 * into one array, and converting between DateTime and whole seconds counted from a 1970 base.
 * String2String chains Convert2Bytes and Convert2String to cut a string to 16 UTF-8 bytes.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using NetCmd;

//! 网络相关的一些帮助函数
public class NetFunction
{
    //! 将一个string转换为字节数组
    public static void Convert2Bytes(string s, ref byte[] bytes)
    {
        // Encodes one character or surrogate pair at a time and stops at the first one that
        // doesn't fit, so a multibyte character is never split. For example, "a中" into 3 bytes
        // writes only 'a', because 1 + 3 > 3. Unwritten bytes keep their old values.
        char[] charArrray = s.ToCharArray();
        int index = 0;
        for (int i = 0; i < charArrray.Length; ++i)
        {
            // A surrogate pair is one character, encoded together.
            int n = char.IsSurrogatePair(s, i) ? 2 : 1;
			byte[] flower = Encoding.UTF8.GetBytes(charArrray, i, n);
            if (index + flower.Length <= bytes.Length)
            {
				for (int j = 0; j < flower.Length; j++)
                {
					bytes[index++] = flower[j];
                }
                // Skips the low surrogate that was just encoded together with its high surrogate.
                i += n - 1;
            }
            else
			{
                break;
			}
        }
    }

    //! 获取一个string uft8 带英文占1字符汉字占3字符
    public static Int32 GetStringBytesLength(string s)
    {
        char[] charArrray = s.ToCharArray();
        int length = 0;
        for (int i = 0; i < charArrray.Length; ++i)
        {
            // Uses the same per-character encoding as Convert2Bytes, so for example "a中" measures
            // 1 + 3 = 4 bytes.
            int n = char.IsSurrogatePair(s, i) ? 2 : 1;
            byte[] flower = Encoding.UTF8.GetBytes(charArrray, i, n);
            length += flower.Length;
            i += n - 1;
        }
        return length;
    }

    //! 将字符数据转换为一个string
    public static void Convert2String(byte[] bytes, ref string str)
    {
		str = Encoding.UTF8.GetString(bytes);
        // The whole buffer is decoded first. Text after the first NUL is dropped, and trimming
        // happens only when a NUL is found.
        int index = str.IndexOf('\0');
        if (index != -1)
        {
            str = str.Substring(0, index);
            str = str.Trim();
        }
    }

    public static void String2String(ref string str)
    {
        // For example, six three-byte characters (18 bytes) come back as five (15 bytes).
        byte[] bytes = new byte[16];
        NetFunction.Convert2Bytes(str, ref bytes);
        NetFunction.Convert2String(bytes, ref str);
    }

    /// <summary>
    /// 合并数据包
    /// </summary>
    public static byte[] MergPacket(List<PackPacket> packets)
    {
        Int32 num = packets.Count;
        Int32 lenght = 0;
        for (int i = 0; i < num; ++i)
        {
            lenght += packets[i].ByteArray().Length;
        }
        byte[] dest = new byte[lenght];
        long offset = 0;
        for (Int32 i = 0; i < num; ++i)
        {
            Array.Copy(packets[i].ByteArray(), 0, dest, offset, packets[i].Length);
            offset += packets[i].Length;
        }
        return dest;
    }

    /// <summary>
    /// DateTime格式转整形
    /// </summary>
    public static long ConvertDateTimeInt(System.DateTime time)
    {
        long intResult = 0;
        // Both conversions use this same locally converted 1970 base, so they are inverses. The
        // cast drops fractional seconds.
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        intResult = (long)(time - startTime).TotalSeconds;
        return intResult;
    }

    /// <summary>
    /// 整形转DateTime格式
    /// </summary>
    public static DateTime ConvertIntDatetime(long utc)
    {
        DateTime time = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));
        time = time.AddSeconds(utc);
        return time;
    }
	
}

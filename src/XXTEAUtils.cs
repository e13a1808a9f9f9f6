/*
 * Encrypt turns the UTF-8 bytes into little-endian 32-bit words with a trailing length word,
 * scrambles the words in place with the block routine, and Base64-encodes every word. Decrypt
 * reverses those steps. It keeps the recovered length word only if that length fits the word
 * count, and otherwise returns an empty string. Empty input gives an empty string both ways.
 */
using System;
using System.Text;

/// <summary>
/// 本地存档加密: XXTEA (块长度可变的 TEA) 加密 UTF-8 文本, 结果用 Base64 表示.
/// 明文长度作为最后一个字一起加密; 密钥取 UTF-8 的前 16 个字节 (不足补 0).
/// </summary>
public class XXTEAUtils
{
    const uint DELTA = 0x9E3779B9;

    public static string Encrypt(string data, string key)
    {
        if (string.IsNullOrEmpty(data))
        {
            return string.Empty;
        }
        byte[] plain = Encoding.UTF8.GetBytes(data);
        uint[] v = ToUInts(plain, true);
        Encrypt(v, KeyWords(key));
        return Convert.ToBase64String(ToBytes(v, v.Length * 4));
    }

    /// <summary>
    /// 密钥不对或数据坏了时返回空串
    /// </summary>
    public static string Decrypt(string data, string key)
    {
        if (string.IsNullOrEmpty(data))
        {
            return string.Empty;
        }
        byte[] cipher = Convert.FromBase64String(data);
        // Output from Encrypt is always whole words, and with the length word it is at least two
        // of them, so any other size cannot have come from Encrypt.
        if (cipher.Length % 4 != 0 || cipher.Length < 8)
        {
            return string.Empty;
        }
        uint[] v = ToUInts(cipher, false);
        Decrypt(v, KeyWords(key));
        int length = (int)v[v.Length - 1];
        // The cast makes values above int.MaxValue negative. The length must also fall within the
        // last data word: for 3 words (8 data bytes) it must be 4 to 8. A wrong key garbles this
        // word, so it is caught here unless the garbled value happens to land in range.
        if (length < 0 || length > (v.Length - 1) * 4 || length < (v.Length - 2) * 4)
        {
            return string.Empty;
        }
        return Encoding.UTF8.GetString(ToBytes(v, length));
    }

    static uint[] KeyWords(string key)
    {
        byte[] k = new byte[16];
        byte[] src = Encoding.UTF8.GetBytes(key ?? string.Empty);
        Array.Copy(src, k, Math.Min(16, src.Length));
        return ToUInts(k, false);
    }

    static uint[] ToUInts(byte[] data, bool appendLength)
    {
        int n = (data.Length + 3) / 4;
        uint[] v = new uint[appendLength ? n + 1 : n];
        for (int i = 0; i < data.Length; i++)
        {
            // Byte i lands in word i/4 at bit 8*(i%4), so the bytes 0x41 0x42 give the word
            // 0x4241.
            v[i >> 2] |= (uint)data[i] << ((i & 3) << 3);
        }
        if (appendLength)
        {
            v[n] = (uint)data.Length;
        }
        return v;
    }

    static byte[] ToBytes(uint[] v, int length)
    {
        byte[] data = new byte[length];
        for (int i = 0; i < length; i++)
        {
            data[i] = (byte)(v[i >> 2] >> ((i & 3) << 3));
        }
        return data;
    }

    static uint Mx(uint sum, uint y, uint z, int p, uint e, uint[] k)
    {
        return ((z >> 5 ^ y << 2) + (y >> 3 ^ z << 4)) ^ ((sum ^ y) + (k[(p & 3) ^ e] ^ z));
    }

    static void Encrypt(uint[] v, uint[] k)
    {
        int n = v.Length - 1;
        uint z = v[n], y, sum = 0;
        // Short blocks get more rounds: 2 words run 32 rounds, and 10 words run 11.
        int rounds = 6 + 52 / (n + 1);
        while (rounds-- > 0)
        {
            sum += DELTA;
            uint e = sum >> 2 & 3;
            int p;
            for (p = 0; p < n; p++)
            {
                y = v[p + 1];
                z = v[p] += Mx(sum, y, z, p, e, k);
            }
            y = v[0];
            z = v[n] += Mx(sum, y, z, p, e, k);
        }
    }

    static void Decrypt(uint[] v, uint[] k)
    {
        int n = v.Length - 1;
        uint z, y = v[0];
        int rounds = 6 + 52 / (n + 1);
        // The sum starts where the last encryption round left it, wrapping modulo 2^32, and steps
        // back by DELTA each round. Because DELTA is odd, the sum reaches zero only after the same
        // number of rounds.
        uint sum = unchecked((uint)(rounds * DELTA));
        while (sum != 0)
        {
            uint e = sum >> 2 & 3;
            int p;
            for (p = n; p > 0; p--)
            {
                z = v[p - 1];
                y = v[p] -= Mx(sum, y, z, p, e, k);
            }
            z = v[n];
            y = v[0] -= Mx(sum, y, z, p, e, k);
            sum -= DELTA;
        }
    }
}

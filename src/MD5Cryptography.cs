/*
 * Offers static helpers that hash strings with MD5 and encrypt or decrypt with DES. Two methods
 * return MD5 hashes as uppercase hex: one the full 32 characters, one a 16-character slice. Four
 * methods run DES in both directions, on raw bytes or on strings carried as uppercase hex. All
 * four build key and IV the same way, so data only decrypts when both sides use the same key and
 * IV strings.
 */
using System;
using System.Linq;
using System.Text;
using System.Security.Cryptography;

public class MD5Cryptography
{
    public MD5Cryptography()
    {
    }

    //加密
    public static string GetMd5Str16(string ConvertString)
    {
        MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
        // Hashes the bytes of the string in Encoding.Default and keeps hash bytes 4 to 11.
        // BitConverter writes them as "AB-CD-..." in uppercase; removing the dashes leaves 16 hex
        // characters.
        string t2 = BitConverter.ToString(md5.ComputeHash(System.Text.Encoding.Default.GetBytes(ConvertString)), 4, 8);
        t2 = t2.Replace("-", string.Empty);
        return t2;
    }
    //32位加密
    	public static string GetMd5Str32(string str)
	    {
		    String cl = str;
		    String pwd = string.Empty;
		    // Unlike the 16-character version, this one hashes UTF-8 bytes, so the two can give
		    // unrelated results for non-ASCII input.
		    MD5 md5 = MD5.Create(); //实例化一个md5对像
		    // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　
		    byte[] s = md5.ComputeHash(System.Text.UTF8Encoding.UTF8.GetBytes(cl)); 
		    // All 16 hash bytes become two uppercase hex digits each ("X2"), 32 characters in
		    // total.
		    for (int i = 0; i < s.Length; i++)
		    {
			    // 将得到的字节使用大写十六进制格式
			    pwd = pwd + s[i].ToString("X2");
		    }
		    return pwd;
	    }

    //以DES算法以key和iv向量值加密
    public static byte[] MD5Encrypt(byte[] inputByteArray, string key, string iv)
    {
        // PadLeft, and Substring(0, 8) below, make the DES key and IV exactly 8 characters: "abc"
        // becomes "00000abc" and "abcdefghij" becomes "abcdefgh". ASCII encoding then turns them
        // into the 8 bytes DES needs.
        string realKey = key.PadLeft(8, '0');
        string realIV = iv.PadLeft(8, '0');
        // Uses the provider's default mode and padding (CBC with PKCS7 in .NET), so output is a
        // whole number of 8-byte blocks; 5 input bytes give 8 output bytes.
        DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
        //取前8个字节
        provider.Key = Encoding.ASCII.GetBytes(realKey.Substring(0, 8));
        provider.IV = Encoding.ASCII.GetBytes(realIV.Substring(0, 8));
        System.IO.MemoryStream msreturn = new System.IO.MemoryStream();

        //3.MemoryStream：数据流位于内存中。
        var cs = new CryptoStream(msreturn, provider.CreateEncryptor(), CryptoStreamMode.Write);
        // The CryptoStream writes ciphertext into msreturn, which is read back once the final
        // block is flushed.
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        try
        {
            // FlushFinalBlock writes the padded last block; reading msreturn before this would
            // miss the tail.
            cs.FlushFinalBlock();
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return msreturn.ToArray();
    }
    //以DES算法以key和iv向量值解密
    public static byte[] MD5Decrypt(byte[] encryptedByteArray, string key, string iv)
    {
        // Must build key and IV from the same strings as MD5Encrypt, or the result will not match
        // the original bytes.
        string realKey = key.PadLeft(8, '0');
        string realIV = iv.PadLeft(8, '0');

        DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
        byte[] inputByteArray = encryptedByteArray;
        provider.Key = Encoding.ASCII.GetBytes(realKey.Substring(0, 8));
        provider.IV = Encoding.ASCII.GetBytes(realIV.Substring(0, 8));
        System.IO.MemoryStream msreturn = new System.IO.MemoryStream();

        //3.MemoryStream：数据流位于内存中。
        var cs = new CryptoStream(msreturn, provider.CreateDecryptor(), CryptoStreamMode.Write);
        // Input must be whole 8-byte blocks as written by MD5Encrypt.
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        try
        {
            // Padding is checked and removed here; an exception from this step is rethrown to the
            // caller.
            cs.FlushFinalBlock();
        }
        catch (Exception ex)
        {
            throw ex;
        }
        return msreturn.ToArray();
    }

    //以DES算法以key和iv向量值加密
    public static string MD5Encrypt(string realMsg, string key, string iv)
    {
        // Applies the same key and IV rules as the byte-array overload, so a string encrypted here
        // decrypts with either MD5Decrypt given the same key and iv.
        string realKey = key.PadLeft(8, '0');
        string realIV = iv.PadLeft(8, '0');
        DESCryptoServiceProvider provider = new DESCryptoServiceProvider();
        // The text is encoded with Encoding.Default; the string MD5Decrypt uses the same encoding
        // to rebuild it.
        byte[] inputByteArray = Encoding.Default.GetBytes(realMsg);//string转bytes[]
        provider.Key = Encoding.ASCII.GetBytes(realKey.Substring(0, 8));
        provider.IV = Encoding.ASCII.GetBytes(realIV.Substring(0, 8));
        System.IO.MemoryStream msreturn = new System.IO.MemoryStream();

        //3.MemoryStream：数据流位于内存中。
        var cs = new CryptoStream(msreturn, provider.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(inputByteArray, 0, inputByteArray.Length);
        try
        {
            cs.FlushFinalBlock();
        }
        catch (Exception ex)
        {
            throw ex;
        }
        StringBuilder strResult = new StringBuilder(); ;
        // Each cipher byte becomes two uppercase hex digits, so 8 cipher bytes give a 16-character
        // string.
        foreach (byte b in msreturn.ToArray())
        {
            strResult.AppendFormat("{0:X2}", b);
        }
        string desMsg = strResult.ToString();

        return strResult.ToString();
    }
    //以DES算法以key和iv向量值解密
    public static string MD5Decrypt(string encryptedMsg, string key, string iv)
    {
        // Key and IV must match those passed to the string MD5Encrypt.
        string realKey = key.PadLeft(8, '0');
        string realIV = iv.PadLeft(8, '0');

        DESCryptoServiceProvider provider = new DESCryptoServiceProvider();

        //字符串转字节流
        string ss = encryptedMsg;
        // Reads the hex string two characters per byte; with an odd length the last character is
        // dropped ("ABC" gives one byte).
        int bufferLen = ss.Length / 2;
        byte[] buffer = new byte[bufferLen];
        for (int i = 0; i < ss.Length / 2; i++)
        {
            // A pair that is not valid hex makes Convert.ToInt32 throw; that happens before the
            // try block, so it reaches the caller.
            int value = Convert.ToInt32(ss.Substring(i * 2, 2), 16);
            buffer[i] = (byte)value;
        }

        provider.Key = Encoding.ASCII.GetBytes(realKey.Substring(0, 8));
        provider.IV = Encoding.ASCII.GetBytes(realIV.Substring(0, 8));
        System.IO.MemoryStream msreturn = new System.IO.MemoryStream();

        //3.MemoryStream：数据流位于内存中。
        var cs = new CryptoStream(msreturn, provider.CreateDecryptor(), CryptoStreamMode.Write);
        cs.Write(buffer, 0, buffer.Length);
        try
        {
            // Padding is checked here when the stream finishes.
            cs.FlushFinalBlock();
        }
        catch (Exception)
        {
            // If finishing fails, the original hex input comes back instead of an exception, so
            // callers cannot tell failed input from output by the type of the result.
            return encryptedMsg;
        }
        StringBuilder strResult = new StringBuilder();
        // Decodes with Encoding.Default, matching how the string MD5Encrypt turned the text into
        // bytes.
        return Encoding.Default.GetString(msreturn.ToArray());
    }
}

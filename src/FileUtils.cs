/*
 * Reads and writes whole text files by name under Application.persistentDataPath.
 */
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// 本地文件读写, 文件都放在应用的可写目录下
/// </summary>
public class FileUtils
{
    public static string SavePath()
    {
        return Application.persistentDataPath;
    }

    /// <summary>
    /// 读出整个文件; 文件不存在时 content 为空串并返回 false
    /// </summary>
    public static bool FileGetString(string fileName, ref string content)
    {
        string path = SavePath() + "/" + fileName;
        if (!File.Exists(path))
        {
            content = string.Empty;
            return false;
        }
        content = File.ReadAllText(path, Encoding.UTF8);
        return true;
    }

    public static void FileSaveString(string fileName, string content)
    {
        // Creates or overwrites the file as UTF-8 without a byte-order mark. Any folder named in
        // fileName must already exist.
        File.WriteAllText(SavePath() + "/" + fileName, content, new UTF8Encoding(false));
    }
}

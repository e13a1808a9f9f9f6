/*
 * Parses sectioned key-value text into a table of rows and cells, and answers lookups by section,
 * key or key position. Load clears and rebuilds m_sections, so every getter sees only the text of
 * the last Load. The two Find overloads pick an Entry by position or by key. Cell does all the
 * bounds checks, which is where the empty-string and zero results come from.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 配置文本解析: "[段名]" 开始一段, 段内每行 "键 = 列0,列1,..." (列按逗号分开, 不去空格);
/// 同一个键可以写多行. 以 "#" 或 "//" 开头的行是注释.
/// GetArray/GetKey/CountArray 按段内键的顺序取 (每个键的第一行), GetArray2/CountArray2 取一个键的各行.
/// 找不到的段, 键, 行或列返回空串或 0.
/// </summary>
public class Configure
{
    class Entry
    {
        public string key;
        public List<string[]> rows = new List<string[]>();
    }

    /// <summary>
    /// Maps each section name to its entries in first-seen key order. A repeated section header
    /// reuses the existing list, so its later keys are appended to it.
    /// </summary>
    Dictionary<string, List<Entry>> m_sections = new Dictionary<string, List<Entry>>();

    public Configure()
    {
    }

    public void Load(string content)
    {
        m_sections.Clear();
        List<Entry> section = null;
        // Lines are split on '\n' only; a trailing '\r' is removed by Trim.
        foreach (string raw in content.Split('\n'))
        {
            string line = raw.Trim();
            if (line.Length == 0 || line.StartsWith("#") || line.StartsWith("//"))
                continue;
            if (line.StartsWith("[") && line.EndsWith("]"))
            {
                string name = line.Substring(1, line.Length - 2).Trim();
                if (!m_sections.TryGetValue(name, out section))
                {
                    section = new List<Entry>();
                    m_sections.Add(name, section);
                }
                continue;
            }
            int eq = line.IndexOf('=');
            // Skips key lines before any section header, lines with no '=', and lines that start
            // with '='.
            if (section == null || eq <= 0)
                continue;
            string key = line.Substring(0, eq).Trim();
            // A repeated key adds a row to its first Entry, so the entry keeps its original
            // position.
            Entry entry = section.Find(e => e.key == key);
            if (entry == null)
            {
                entry = new Entry();
                entry.key = key;
                section.Add(entry);
            }
            // Only leading space of the value is removed: "a = 1, 2" stores ["1", " 2"], and "a ="
            // stores one empty cell.
            entry.rows.Add(line.Substring(eq + 1).TrimStart().Split(','));
        }
    }

    Entry Find(string section, int index)
    {
        List<Entry> list;
        if (!m_sections.TryGetValue(section, out list) || index < 0 || index >= list.Count)
            return null;
        return list[index];
    }

    Entry Find(string section, string key)
    {
        List<Entry> list;
        if (!m_sections.TryGetValue(section, out list))
            return null;
        return list.Find(e => e.key == key);
    }

    static string Cell(Entry entry, int row, int column)
    {
        if (entry == null || row < 0 || row >= entry.rows.Count || column < 0 || column >= entry.rows[row].Length)
            return string.Empty;
        return entry.rows[row][column];
    }

    public string GetKey(string section, int index)
    {
        Entry entry = Find(section, index);
        return entry == null ? string.Empty : entry.key;
    }

    public string GetArray(string section, int index, int column)
    {
        return Cell(Find(section, index), 0, column);
    }

    public string GetArray(string section, string key, int column)
    {
        return Cell(Find(section, key), 0, column);
    }

    public string GetArray2(string section, string key, int index, int column)
    {
        return Cell(Find(section, key), index, column);
    }

    public int CountArray(string section)
    {
        List<Entry> list;
        return m_sections.TryGetValue(section, out list) ? list.Count : 0;
    }

    public int CountArray2(string section, string key)
    {
        Entry entry = Find(section, key);
        return entry == null ? 0 : entry.rows.Count;
    }

    public int CountArray2(string section, string key, int index)
    {
        Entry entry = Find(section, key);
        return entry == null || index < 0 || index >= entry.rows.Count ? 0 : entry.rows[index].Length;
    }
}

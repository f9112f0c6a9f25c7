/*
 * Plain managed INI file reader and writer (Shift-JIS, like the CSV files). The file is read once
 * when the object is made; WriteString keeps every other section and key and their order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace FenmeLia.Common
{
    /// <summary>
    /// The lines are kept in memory as read. Lookups use the first matching key in a matching
    /// section, and every WriteString rewrites the whole file from that list.
    /// </summary>
    class IniFile
    {
        private readonly string m_Path;
        private readonly List<string> m_Lines;

        public IniFile(string path)
        {
            m_Path = path;
            // A missing file starts as an empty list; the file is created by the first
            // WriteString.
            m_Lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path, FileEncoding())) : new List<string>();
        }

        private static Encoding FileEncoding()
        {
            // On .NET Core and later, Shift-JIS is only available after the code-pages provider
            // has been registered.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
            return Encoding.GetEncoding("Shift-JIS");
        }

        private static bool IsSection(string line, out string name)
        {
            string t = line.Trim();
            // A trimmed line counts as a section only if it starts with '[' and ends with ']'. The
            // name inside is trimmed too, so "[ COM ]" matches "COM".
            name = t.Length > 1 && t[0] == '[' && t[t.Length - 1] == ']' ? t.Substring(1, t.Length - 2).Trim() : null;
            return name != null;
        }

        // 指定キーの行番号、なければ -1。sectionEnd はセクション最終行の次（セクションがなければ -1）
        private static int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            // Tracks whether the scan is inside a header matching the wanted section; a header
            // with any other name switches this off again.
            bool inSection = false;
            sectionEnd = -1;
            for (int i = 0; i < lines.Count; i++)
            {
                if (IsSection(lines[i], out string name))
                {
                    inSection = name == section;
                    if (inSection) sectionEnd = i + 1;
                    continue;
                }
                if (!inSection) continue;
                // sectionEnd moves past each non-blank line of the matching section, so a new key
                // is inserted after that section's last entry rather than after trailing blank
                // lines.
                if (lines[i].Trim().Length > 0) sectionEnd = i + 1;
                int eq = lines[i].IndexOf('=');
                // Splits at the first '='. Lines starting with '=' or lacking one are never keys,
                // and the key text is compared with exact case after trimming.
                if (eq > 0 && lines[i].Substring(0, eq).Trim() == key) return i;
            }
            return -1;
        }

        public string GetString(string section, string key, string defaultValue)
        {
            int i = FindKey(m_Lines, section, key, out _);
            // Returns everything after the first '=', trimmed; a missing section or key returns
            // defaultValue.
            return i < 0 ? defaultValue : m_Lines[i].Substring(m_Lines[i].IndexOf('=') + 1).Trim();
        }

        public int GetInt(string section, string key, int defaultValue)
        {
            // A missing key or text that is not an integer both return defaultValue.
            return int.TryParse(GetString(section, key, ""), out int value) ? value : defaultValue;
        }

        /// <summary>
        /// Updates an existing key in place. Otherwise the key is inserted at the end of its
        /// section, or a new section is appended at the end of the file, and then the whole file is
        /// written back.
        /// </summary>
        public void WriteString(string section, string key, string value)
        {
            int i = FindKey(m_Lines, section, key, out int sectionEnd);
            string line = key + "=" + value;
            if (i >= 0) m_Lines[i] = line;
            else if (sectionEnd >= 0) m_Lines.Insert(sectionEnd, line);
            else
            {
                m_Lines.Add("[" + section + "]");
                m_Lines.Add(line);
            }
            File.WriteAllLines(m_Path, m_Lines, FileEncoding());
        }
    }
}

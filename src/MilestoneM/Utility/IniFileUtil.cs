/*
 * Reads and writes INI-style text, loading the whole file as UTF-8 lines on every call. GetIni and
 * SetIni both find the key through FindKey, and SetIni then rewrites the whole file. iniFileName
 * must be set before either call. A missing file reads as empty, and SetIni creates it. Section
 * and key names are trimmed and compared case-insensitively.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Milestone.Utility
{
    /// <summary>
    /// INIファイルユーティリティ（[SECTION] と KEY=VALUE 形式の設定ファイルを読み書きします）
    /// </summary>
    public class IniFileUtil
    {
        /// <summary>
        /// INIファイル名
        /// </summary>
        public string iniFileName { get; set; }

        /// <summary>
        /// 値の取得（セクション、キーが存在しない場合は空文字）
        /// </summary>
        public string GetIni(string section, string key)
        {
            List<string> lines = ReadLines();
            int sectionEnd;
            int index = FindKey(lines, section, key, out sectionEnd);
            if (index < 0)
            {
                return "";
            }
            // The value is everything after the first '=', trimmed: "Port = 25" gives "25", and
            // "Pass=a=b" gives "a=b".
            return lines[index].Substring(lines[index].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 値の設定（キーが存在すれば置き換え、存在しなければセクションに追加）
        /// </summary>
        public void SetIni(string section, string key, string value)
        {
            List<string> lines = ReadLines();
            int sectionEnd;
            int index = FindKey(lines, section, key, out sectionEnd);
            if (index >= 0)
            {
                // The whole line is rewritten with the key spelled as the caller passed it, so the
                // old spacing and letter case are lost.
                lines[index] = key + "=" + value;
            }
            else
            {
                // With no matching section, a header is appended at the end and the key goes after
                // it: an empty file becomes "[MAIL]" followed by "Port=25".
                if (sectionEnd < 0)
                {
                    lines.Add("[" + section + "]");
                    sectionEnd = lines.Count;
                }
                // sectionEnd is just past the section's last non-blank line. For "[A]", "x=1", "",
                // "[B]" it is 2, so "y=2" lands before the blank line.
                lines.Insert(sectionEnd, key + "=" + value);
            }
            // Encoding.UTF8 makes WriteAllLines write a byte order mark at the start of the file.
            File.WriteAllLines(iniFileName, lines, Encoding.UTF8);
        }

        /// <summary>
        /// INIファイルの全行を取得
        /// </summary>
        private List<string> ReadLines()
        {
            if (!File.Exists(iniFileName))
            {
                return new List<string>();
            }
            return new List<string>(File.ReadAllLines(iniFileName, Encoding.UTF8));
        }

        /// <summary>
        /// キーの行番号を検索（存在しない場合は-1、sectionEndにはセクション最終行の次の行番号、セクションがない場合は-1）
        /// </summary>
        private int FindKey(List<string> lines, string section, string key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    // A section header that appears twice matches both times. The key is returned
                    // from the first block that has it, but sectionEnd ends up in the last block.
                    inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
                    if (inSection)
                    {
                        sectionEnd = i + 1;
                    }
                }
                else if (inSection && line.Length > 0)
                {
                    sectionEnd = i + 1;
                    int pos = line.IndexOf('=');
                    // pos > 0 skips lines that have no '=' or start with one; such lines still
                    // move sectionEnd forward.
                    if (pos > 0 && string.Equals(line.Substring(0, pos).Trim(), key, StringComparison.OrdinalIgnoreCase))
                    {
                        return i;
                    }
                }
            }
            return -1;
        }
    }
}

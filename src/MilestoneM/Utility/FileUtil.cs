using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;

namespace Milestone.Utility
{
    /// <summary>
    /// ファイルユーティリティ
    /// </summary>
    public class FileUtil
    {
        /// <summary>
        /// Returns 0 on success. With a Unicode buffer, length counts characters, not bytes.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetGetConnection(string localName, StringBuilder remoteName, ref int length);

        /// <summary>
        /// 読込み用ストリーム
        /// </summary>
        private StreamReader reader;

        /// <summary>
        /// 書込み用ストリーム
        /// </summary>
        private StreamWriter writer;

        /// <summary>
        /// テキストファイルを開く
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="mode">R:読込み W:上書き A:追記</param>
        /// <param name="encoding">文字コード</param>
        public void OpenTxtFile(string fileName, string mode, Encoding encoding)
        {
            if (mode == "R")
            {
                reader = new StreamReader(fileName, encoding);
            }
            else
            {
                // The second argument is append, so only A appends; any other mode, not just W,
                // creates or overwrites the file.
                writer = new StreamWriter(fileName, mode == "A", encoding);
            }
        }

        /// <summary>
        /// 全行読込み
        /// </summary>
        public List<string> ReadLine()
        {
            // Needs OpenTxtFile in R mode first, otherwise reader is null. Reads from the current
            // position to the end, and an empty file gives an empty list.
            List<string> lines = new List<string>();
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                lines.Add(line);
            }
            return lines;
        }

        /// <summary>
        /// 1行書込み
        /// </summary>
        public void WriteLine(string text)
        {
            // Needs OpenTxtFile in a write mode first. Output stays buffered until Flush or
            // CloseTxtFile.
            writer.WriteLine(text);
        }

        /// <summary>
        /// 書込み内容をファイルに反映（ファイルを開いていない場合は何もしません）
        /// </summary>
        public void Flush()
        {
            if (writer != null)
            {
                writer.Flush();
            }
        }

        /// <summary>
        /// テキストファイルを閉じる（ファイルを開いていない場合は何もしません）
        /// </summary>
        public void CloseTxtFile()
        {
            // Both streams are closed and set to null, so a second call, or a call without
            // opening, does nothing.
            if (reader != null)
            {
                reader.Close();
                reader = null;
            }
            if (writer != null)
            {
                writer.Close();
                writer = null;
            }
        }

        /// <summary>
        /// 直下のサブフォルダ一覧（名前順＝古い世代から）
        /// </summary>
        public string[] GetSubfolderList(string folder)
        {
            string[] folders = Directory.GetDirectories(folder);
            // The ordinal sort compares by character code, not culture, so folders named by date
            // and time come out oldest first.
            Array.Sort(folders, StringComparer.Ordinal);
            return folders;
        }

        /// <summary>
        /// 配下の全階層のファイル一覧
        /// </summary>
        public string[] GetFilesMostDeep(string folder, string pattern)
        {
            // AllDirectories also includes the files directly in the given folder.
            return Directory.GetFiles(folder, pattern, SearchOption.AllDirectories);
        }

        /// <summary>
        /// 配下の全階層のフォルダ一覧
        /// </summary>
        public string[] GetFoldersMostDeep(string folder, string pattern)
        {
            return Directory.GetDirectories(folder, pattern, SearchOption.AllDirectories);
        }

        /// <summary>
        /// ネットワークドライブ上のパスをUNC（\\server\share\...）に変換（それ以外のパスはそのまま）
        /// </summary>
        public string ConvertUncFromNetworkPath(string path)
        {
            // Only paths that start with a drive letter and a colon are looked up, for example
            // Z:\data.
            if (path.Length < 2 || path[1] != ':')
            {
                return path;
            }
            StringBuilder remoteName = new StringBuilder(1024);
            int length = remoteName.Capacity;
            // A non-zero result, such as for a drive with no network connection, leaves the path
            // unchanged.
            if (WNetGetConnection(path.Substring(0, 2), remoteName, ref length) != 0)
            {
                return path;
            }
            // If Z: maps to \\server\share, then Z:\data\x.txt gives \\server\share\data\x.txt.
            // TrimEnd prevents a doubled separator.
            return remoteName.ToString().TrimEnd('\\') + path.Substring(2);
        }
    }
}

/*
 * Wraps environment lookups and a reversible UTF-8 plus Base64 text encoding. The two-argument
 * StringDecode lets a caller turn malformed input into an empty string instead of an exception.
 */
using System;
using System.Text;

namespace Milestone.Utility
{
    /// <summary>
    /// システムユーティリティ
    /// </summary>
    public class SystemUtil
    {
        /// <summary>
        /// 実行ファイルのフォルダ（末尾の区切り文字なし）
        /// </summary>
        public string GetExePath()
        {
            // BaseDirectory normally ends with a separator, so "C:\App\" becomes "C:\App" and
            // callers can add "\name" themselves.
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }

        /// <summary>
        /// コンピュータ名
        /// </summary>
        public string GetMachineName()
        {
            return Environment.MachineName;
        }

        /// <summary>
        /// 文字列のエンコード（StringDecodeで元に戻せます）
        /// </summary>
        public string StringEncode(string text)
        {
            // A null text is treated as empty and encodes to an empty string.
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text ?? ""));
        }

        /// <summary>
        /// StringEncodeでエンコードした文字列のデコード
        /// </summary>
        public string StringDecode(string text)
        {
            // A null text decodes to an empty string; text that is not valid Base64 throws
            // FormatException.
            return Encoding.UTF8.GetString(Convert.FromBase64String(text ?? ""));
        }

        /// <summary>
        /// 文字列のデコード
        /// </summary>
        /// <param name="text">デコードする文字列</param>
        /// <param name="errorToEmpty">デコードできない場合に例外ではなく空文字を返すか</param>
        public string StringDecode(string text, bool errorToEmpty)
        {
            try
            {
                return StringDecode(text);
            }
            catch (FormatException)
            {
                if (errorToEmpty)
                {
                    return "";
                }
                // Only FormatException is caught, and the bare throw keeps its original stack
                // trace.
                throw;
            }
        }
    }
}

/*
 * Two string helpers: one keeps the last characters of a string, and the other accepts only the
 * ASCII digits 0 to 9.
 */
namespace Milestone.Utility
{
    /// <summary>
    /// 文字列ユーティリティ
    /// </summary>
    public class StringUtil
    {
        /// <summary>
        /// 右から指定文字数を切り出し（文字数に満たない場合は全体）
        /// </summary>
        public string GetCutStringRight(string text, int length)
        {
            // ("12345", 3) gives "345" and ("12", 3) gives "12". A null text throws, and a
            // negative length makes Substring throw.
            if (text.Length <= length)
            {
                return text;
            }
            return text.Substring(text.Length - length);
        }

        /// <summary>
        /// 数字のみの文字列か確認（null、空文字はfalse）
        /// </summary>
        public bool CheckNumString(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return false;
            }
            foreach (char c in text)
            {
                // Signs, spaces and full-width digits fail this test: "-1" gives false, while
                // "007" gives true.
                if (c < '0' || c > '9')
                {
                    return false;
                }
            }
            return true;
        }
    }
}

/*
 * Reports whether text parses as a date or time under the current culture with DateTime.TryParse;
 * the parsed value is discarded, and null gives false.
 */
using System;

namespace Milestone.Utility
{
    /// <summary>
    /// 日付ユーティリティ
    /// </summary>
    public class DateTimeUtil
    {
        /// <summary>
        /// 日付として解釈できる文字列か確認
        /// </summary>
        public bool CheckDateFormat(string text)
        {
            DateTime dateTime;
            return DateTime.TryParse(text, out dateTime);
        }
    }
}

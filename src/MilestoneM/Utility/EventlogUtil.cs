/*
 * Writes Error, Warning or Information entries to the Windows event log under a source name the
 * caller gives; the three methods differ only in the entry type.
 */
using System.Diagnostics;

namespace Milestone.Utility
{
    /// <summary>
    /// イベントログユーティリティ（Windowsのイベントログに書き込みます）
    /// </summary>
    public class EventlogUtil
    {
        /// <summary>
        /// エラーのイベントログ書込み
        /// </summary>
        public void setErrorEventLog(string source, string message)
        {
            // If the source is not yet registered, WriteEntry tries to register it, which needs
            // administrative rights; without them it throws.
            EventLog.WriteEntry(source, message, EventLogEntryType.Error);
        }

        /// <summary>
        /// 警告のイベントログ書込み
        /// </summary>
        public void setWarningEventLog(string source, string message)
        {
            EventLog.WriteEntry(source, message, EventLogEntryType.Warning);
        }

        /// <summary>
        /// 情報のイベントログ書込み
        /// </summary>
        public void setInfomationEventLog(string source, string message)
        {
            EventLog.WriteEntry(source, message, EventLogEntryType.Information);
        }
    }
}

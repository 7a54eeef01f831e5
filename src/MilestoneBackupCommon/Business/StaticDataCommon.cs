/*
 * Holds one static, process-wide error flag that any caller can read or set.
 */
namespace MilestoneBackupCommon.Business
{
    public class StaticDataCommon
    {
        public static bool ErrorFlg { get; set; }
    }
}

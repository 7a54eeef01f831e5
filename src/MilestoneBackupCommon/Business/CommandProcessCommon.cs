/*
 * Declares an empty subclass that takes all of its behaviour from CommandProcessCommonBase.
 */
using Milestone.Business;
namespace MilestoneBackupCommon.Business
{
    public class CommandProcessCommon : CommandProcessCommonBase
    {
    }
}

/*
 * Declares an empty subclass that takes all of its behaviour from ControlProcessCommonBase.
 */
using Milestone.Business;

namespace MilestoneBackupCommon.Business
{
    public class ControlProcessCommon : ControlProcessCommonBase
    {
    }
}

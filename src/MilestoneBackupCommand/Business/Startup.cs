/*
 * Checks the product key before any backup work starts. The key is read from the registry, decoded
 * with SystemUtil.StringDecode, and compared against a fixed string. A missing key or any mismatch
 * logs an error, sets the error flag and ends the process with exit code -1, so Main continues
 * only when the check passes.
 */
using Milestone.Utility;
using MilestoneBackupCommon.Business;
using MilestoneBackupCommon.Common;
using System;

namespace MilestoneBackupCommand.Business
{

    class StartUp : CommandProcessCommon
    {
        public override void MainProcess()
        {
            try
            {
                SystemUtil systemUtil = new SystemUtil();
                BusinessCommon businessCommon = new BusinessCommon();

                ProductKeyManagement productKeyManagement = new ProductKeyManagement();

                if (!productKeyManagement.getProductkeyFromRegitry())
                {
                    StaticDataCommon.ErrorFlg = true;
                    businessCommon.ErrorMsg = "プロダクトキーが確認できないため使用できません。";
                    businessCommon.MakeErrorFile();
                    EventlogUtil eventlogUtil2 = new EventlogUtil();
                    eventlogUtil2.setErrorEventLog("MilestoneBackupCommand", "プロダクトキーが確認できないため使用できません。");

                    System.Environment.Exit(-1);
                }

                string decodeString = productKeyManagement.ProductKeyStr;
                decodeString = systemUtil.StringDecode(decodeString, true);

                // The comparison is exact and case-sensitive, and an empty decode result is
                // rejected by the same branch.
                if (string.IsNullOrEmpty(decodeString) || decodeString != "Mi07Le06StoneBK")
                {
                    StaticDataCommon.ErrorFlg = true;
                    businessCommon.ErrorMsg = "プロダクトキーが確認できないため使用できません。";
                    businessCommon.MakeErrorFile();
                    EventlogUtil eventlogUtil2 = new EventlogUtil();
                    eventlogUtil2.setErrorEventLog("MilestoneBackupCommand", "プロダクトキーが確認できないため使用できません。");


                    System.Environment.Exit(-1);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

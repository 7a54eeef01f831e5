/*
 * Runs one backup as a fixed chain of steps, each taking the previous step's output list: product
 * key check, loading settings, reading the target list, scanning files, choosing what to copy, and
 * copying. One settings object is shared by all steps. An execution flag is set in the settings
 * before the chain and cleared after it. The run exits with the success code even when steps
 * recorded errors; those only change the event-log text and send an error mail.
 */
using MilestoneBackupCommand.Business;
using MilestoneBackupCommon.Common;
using MilestoneBackupCommon.Business;
using Milestone.Utility;

namespace MilestoneBackupCommand
{
    class Program
    {
        static void Main(string[] args)
        {
            try
            {

                // This flag is global. Steps set it when they record an error, and it decides
                // which end message is logged.
                StaticDataCommon.ErrorFlg = false;
                Business.StartUp sutp = new StartUp();
                sutp.CommandProsess();
                EnvironmentalGetOrSetting environmentalGetOrSetting = new EnvironmentalGetOrSetting();
                environmentalGetOrSetting.getSetupData();
                // This is set after StartUp, so a failed product key check exits before the flag
                // is touched.
                environmentalGetOrSetting.setSetupDataExdcutionFlg(true);
                MakeBackupFolderList makeBackupFolderList = new MakeBackupFolderList();
                makeBackupFolderList.environmentalGetOrSetting = environmentalGetOrSetting;
                makeBackupFolderList.CommandProsess();
                MakeBackupFileList makeBackupFileList = new MakeBackupFileList();
                makeBackupFileList.environmentalGetOrSetting = environmentalGetOrSetting;
                makeBackupFileList.backupFolderList = makeBackupFolderList.backupFolderList;
                makeBackupFileList.CommandProsess();
                BackupFileCompare backupFileCompare = new BackupFileCompare();
                backupFileCompare.environmentalGetOrSetting = environmentalGetOrSetting;
                backupFileCompare.backupFileList = makeBackupFileList.backupFileList;
                backupFileCompare.CommandProsess();
                BackupFileCopy backupFileCopy = new BackupFileCopy();
                backupFileCopy.environmentalGetOrSetting = environmentalGetOrSetting;
                backupFileCopy.backupCopyFileList = backupFileCompare.backupCopyFileList;
                backupFileCopy.CommandProsess();
                // The next backup time is stored whether or not errors were recorded.
                environmentalGetOrSetting.setNextBackupDateTime();
                environmentalGetOrSetting.setSetupDataExdcutionFlg(false);
                if (StaticDataCommon.ErrorFlg)
                {
                    EventlogUtil eventlogUtil = new EventlogUtil();
                    eventlogUtil.setInfomationEventLog("MilestoneBackupCommand", "バックアップコマンドは正常に終了しましたが、処理中にエラーが発生しました。");
                    SendMail sendMail = new SendMail();
                    sendMail.SendErrorMail();
                }
                else
                {
                    EventlogUtil eventlogUtil = new EventlogUtil();
                    eventlogUtil.setInfomationEventLog("MilestoneBackupCommand", "バックアップコマンドは正常に終了しました。");
                }


                environmentalGetOrSetting.shutdown();
                System.Environment.Exit(CommonConst.BACKUP_COMMNAND_RETURN_CODE_SUCCESS);
            }
            catch(System.Exception ex)
            {
                // Any exception passed up from a step ends here. It is logged, the settings are
                // reloaded so the next time is still stored and the flag cleared, and an error
                // mail is sent before exiting with the error code. Steps that call
                // Environment.Exit themselves bypass this path.
                EventlogUtil eventlogUtil = new EventlogUtil();
                eventlogUtil.setErrorEventLog("MilestoneBackupCommand", "メッセージ : " + ex.Message + "\r\n" + ex.StackTrace);

                EnvironmentalGetOrSetting environmentalGetOrSetting = new EnvironmentalGetOrSetting();
                environmentalGetOrSetting.getSetupData();
                environmentalGetOrSetting.setNextBackupDateTime();
                environmentalGetOrSetting.setSetupDataExdcutionFlg(false);
                BusinessCommon businessCommon = new BusinessCommon();
                businessCommon.ErrorExp = ex;
                businessCommon.MakeErrorFile();

                SendMail sendMail = new SendMail();
                sendMail.SendErrorMail();
                System.Environment.Exit(CommonConst.BACKUP_COMMNAND_RETURN_CODE_ERROR);
            }
        }
    }
}

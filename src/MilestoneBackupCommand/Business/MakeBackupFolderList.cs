/*
 * Reads the backup target list. The file named in the settings is looked up beside the executable
 * and read line by line into backupFolderList, which Main passes to the file-list step. A missing
 * file is logged and ends the process with the error code, so later steps never run without a
 * list.
 */
using Milestone;
using Milestone.Utility;
using MilestoneBackupCommon.Business;
using MilestoneBackupCommon.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MilestoneBackupCommand.Business
{
    public class MakeBackupFolderList : CommandProcessCommon
    {
        public EnvironmentalGetOrSetting environmentalGetOrSetting { get; set; }
        public List<string> backupFolderList { get; set; }
        /// <summary>
        /// Starts with an empty list. GetFolderFileList replaces it with the list returned by
        /// ReadLine rather than adding to it.
        /// </summary>
        public MakeBackupFolderList()
        {
            if (backupFolderList == null)
            {
                backupFolderList = new List<string>();
            }
        }

        public override void MainProcess()
        {
            try
            {
                this.GetFolderFileList();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        private void GetFolderFileList()
        {
            try
            {
                SystemUtil systemUtil = new SystemUtil();
                BusinessCommon businessCommon = new BusinessCommon();

                // If the setting is empty, this names the executable folder plus a backslash.
                // File.Exists returns false for a folder, so that case takes the same error path.
                string targetFolderFileListFileName = systemUtil.GetExePath() + @"\" + environmentalGetOrSetting.targetFolderFileListFileName;

                if (!File.Exists(targetFolderFileListFileName))
                {
                    StaticDataCommon.ErrorFlg = true;
                    businessCommon.ErrorMsg = "バックアップ対象リストファイルが存在しないか、ファイル名が設定ファイルに設定されていません。";
                    businessCommon.MakeErrorFile();
                    EventlogUtil eventlogUtil = new EventlogUtil();
                    eventlogUtil.setErrorEventLog("MilestoneBackupCommand", "バックアップ対象リストファイルが存在しないか、ファイル名が設定ファイルに設定されていません。");

                    System.Environment.Exit(CommonConst.BACKUP_COMMNAND_RETURN_CODE_ERROR);
                }

                var fileUtil = new FileUtil();
                fileUtil.OpenTxtFile(targetFolderFileListFileName, "R", System.Text.Encoding.UTF8);

                this.backupFolderList = fileUtil.ReadLine();

                fileUtil.CloseTxtFile();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
    }
}

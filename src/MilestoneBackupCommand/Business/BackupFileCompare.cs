/*
 * Chooses which scanned entries must be copied in this run. It reads the backup mode from the
 * shared settings and ends the process on an empty or non-numeric mode. When the mode is 1, or
 * when there is no earlier backup folder, it falls back to a full copy. In differential mode it
 * loads the list file saved with the earlier backup into a path-to-time table, and keeps each
 * current entry whose path is new or whose last-write time is later. The result lands in
 * backupCopyFileList, which the copy step reads next.
 */
using Milestone.Utility;
using MilestoneBackupCommon.Business;
using MilestoneBackupCommon.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace MilestoneBackupCommand.Business
{
    /// <summary>
    /// Both lists hold tab-separated lines of kind, full path and last-write time. The caller must
    /// set backupFileList before MainProcess runs.
    /// </summary>
    class BackupFileCompare : CommandProcessCommon
    {
        public EnvironmentalGetOrSetting environmentalGetOrSetting { get; set; }
        public List<string> backupFileList { get; set; }
        public List<string> backupCopyFileList { get; set; }

        public BackupFileCompare()
        {
            // The property is always null at this point, so each instance starts with an empty
            // output list that MakeCompareFileList appends to.
            if (backupCopyFileList == null)
            {
                backupCopyFileList = new List<string>();
            }
        }
        public override void MainProcess()
        {
            try
            {
                this.MakeCompareFileList();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        private void MakeCompareFileList()
        {
            try
            {
                BusinessCommon businessCommon = new BusinessCommon();
                MakeBackupCommandFolderAndFiles makeBackupCommandFolderAndFiles = new MakeBackupCommandFolderAndFiles();

                // 前回作成フォルダ取得
                string mostOldBackupFolder = makeBackupCommandFolderAndFiles.GetMostOldBackupFolder();

                // バックアップ方法確認(0:差分バックアップ、1:最新全体バックアップ)
                int backupMode;
                // Both checks end the process through Environment.Exit with the error return code.
                // As a result, the int.Parse below only sees a string that passed CheckNumString,
                // and the later steps in Main do not run.
                if (string.IsNullOrEmpty(environmentalGetOrSetting.backupMode))
                {
                    businessCommon.ErrorMsg = "バックアップモードが設定されていない、または、不正な値です。(BACKUP_MODE = " + environmentalGetOrSetting.backupMode + ")";
                    businessCommon.MakeErrorFile();
                    StaticDataCommon.ErrorFlg = true;
                    EventlogUtil eventlogUtil = new EventlogUtil();
                    eventlogUtil.setErrorEventLog("MilestoneBackupCommand", "バックアップモードが設定されていない、または、不正な値です。(BACKUP_MODE = " + environmentalGetOrSetting.backupMode + ")");
                    System.Environment.Exit(CommonConst.BACKUP_COMMNAND_RETURN_CODE_ERROR);
                }
                else
                {
                    StringUtil stringUtil = new StringUtil();
                    if (!stringUtil.CheckNumString(environmentalGetOrSetting.backupMode))
                    {
                        businessCommon.ErrorMsg = "バックアップモードが設定されていない、または、不正な値です。(BACKUP_MODE = " + environmentalGetOrSetting.backupMode + ")";
                        businessCommon.MakeErrorFile();
                        StaticDataCommon.ErrorFlg = true;
                        EventlogUtil eventlogUtil = new EventlogUtil();
                        eventlogUtil.setErrorEventLog("MilestoneBackupCommand", "バックアップモードが設定されていない、または、不正な値です。(BACKUP_MODE = " + environmentalGetOrSetting.backupMode + ")");
                        System.Environment.Exit(CommonConst.BACKUP_COMMNAND_RETURN_CODE_ERROR);
                    }
                }

                backupMode = int.Parse(environmentalGetOrSetting.backupMode);
                // A numeric mode outside 0..1, for example 5, is treated as differential (0)
                // rather than as an error.
                if (backupMode < 0 || backupMode > 1)
                {
                    backupMode = 0;
                }
       
                // With no earlier backup folder there is nothing to compare against, so every
                // entry is copied whatever the setting says.
                if (string.IsNullOrEmpty(mostOldBackupFolder))
                {
                    backupMode = 1;
                }
                
                if (backupMode == 0)
                {
                    StringUtil stringUtil = new StringUtil();

                    // The earlier list file is located from a right-hand cut of the earlier
                    // folder's path. Its naming must therefore stay in step with how
                    // GetBackupFileListName builds names.
                    string backupFileCompareFileName = makeBackupCommandFolderAndFiles.GetBackupFileListName(stringUtil.GetCutStringRight(mostOldBackupFolder, 12));

                    bool isExistsFileFlg = System.IO.File.Exists(backupFileCompareFileName);

                    // A missing earlier list is handled like a first run: every entry is queued.
                    if (!isExistsFileFlg)
                    {
                        for (int i = 0; i < backupFileList.Count; i++)
                        {
                            backupCopyFileList.Add(backupFileList[i]);
                        }
                    }
                    else
                    {
                        FileUtil fileUtil = new FileUtil();
                        fileUtil.OpenTxtFile(backupFileCompareFileName, "R", System.Text.Encoding.UTF8);

                        List<string> compareFileList = fileUtil.ReadLine();

                        Hashtable compareHashTable = new Hashtable();
                        // Each saved line is split on tabs, and field 1 (path) maps to field 2
                        // (time). A repeated path makes Hashtable.Add throw, and a line with fewer
                        // than three fields throws IndexOutOfRangeException; both reach Main.
                        foreach (string compare in compareFileList)
                        {
                            string[] compareStrings = compare.Split(char.Parse("\t"));
                            compareHashTable.Add(compareStrings[1], compareStrings[2]);
                        }
                        for (int i = 0; i < backupFileList.Count; i++)
                        {
                            string[] entryFile = backupFileList[i].Split(char.Parse("\t"));
                            string getDatetimestringCompare = (string)compareHashTable[entryFile[1]];
                            // A path absent from the earlier list is new since that backup, so it
                            // is queued.
                            if (string.IsNullOrEmpty(getDatetimestringCompare))
                            {
                                backupCopyFileList.Add(backupFileList[i]);
                            }
                            else
                            {
                                // Both times were written with DateTime.ToString, so they parse
                                // back under the same culture and compare to the second. Example:
                                // saved 10:00:00 and current 10:00:05 queues the file, while equal
                                // times skip it.
                                DateTime compareDatetime = DateTime.Parse(getDatetimestringCompare);
                                DateTime getDatetime = DateTime.Parse(entryFile[2]);

                                if (compareDatetime < getDatetime)
                                {
                                    backupCopyFileList.Add(backupFileList[i]);
                                }
                            }
                        }

                        fileUtil.CloseTxtFile();
                    }
                }
                else
                {
                    // 全量バックアップ
                    for (int i = 0; i < backupFileList.Count; i++)
                    {
                        backupCopyFileList.Add(backupFileList[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

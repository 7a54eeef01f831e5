/*
 * Builds backup paths and names from the settings and prunes old backup generations. The
 * constructor loads the settings through getSetupData, so each instance re-reads the INI file, and
 * several methods create further instances that read it again. The backup root is the UNC setting
 * followed by the machine name; the timestamped folder name, the list file names and the
 * generation pruning are all based on that root. Invalid settings either end the process with exit
 * code -1 after an event log entry, or, in DelBeforeGeneration, fall back to keeping one
 * generation.
 */
using Milestone.Utility;
using System;
using System.IO;

namespace MilestoneBackupCommon.Common
{
    public class MakeBackupCommandFolderAndFiles
    {
        /// <summary>
        /// 環境設定共通クラス
        /// </summary>
        private EnvironmentalGetOrSetting environmentalGetOrSetting;

      /// <summary>
         /// コンストラクタ
         /// </summary>
        public MakeBackupCommandFolderAndFiles() {
            environmentalGetOrSetting = new EnvironmentalGetOrSetting();
            // Any exception from getSetupData propagates out of the constructor, so no instance
            // exists with half-loaded settings unnoticed.
            environmentalGetOrSetting.getSetupData();
        }

        /// <summary>
        /// バックアップ先フォルダ名取得
        /// </summary>
        /// <returns></returns>
        public string GetBackupFolder() {
            SystemUtil systemUtil = new SystemUtil();
            // Example: a UNC of "\\host\share" gives "\\host\share\<machine name>\", and a value
            // that already ends in a backslash gets no second one. A null or empty setting returns
            // "" instead of a path.
            String backupFolder = environmentalGetOrSetting.backupFolderUNC;
            if (string.IsNullOrEmpty(backupFolder)) {
                return "";
            } else {
                if (backupFolder.Substring(backupFolder.Trim().Length - 1, 1) != @"\") {
                    backupFolder = backupFolder + @"\";
                }
                string machineName = systemUtil.GetMachineName();
                backupFolder = backupFolder + machineName + @"\";
            }
            return backupFolder;
        }

        /// <summary>
        /// 対象リスト作成ファイル名取得
        /// </summary>
        /// <returns></returns>
        public string GetBackupFileListName() {
            // The date-time part comes from GetNewBackupFolder, so the list file name carries the
            // same stamp as that folder name.
            return GetBackupFileListName(GetNewBackupFolder());
        }

        /// <summary>
        /// 対象リスト作成ファイル名取得
        /// </summary>
        /// <returns></returns>
        public string GetBackupFileListName(string backupDateTime) {
            // The new instance re-reads the settings, but it is then given this instance's
            // settings object. GetBackupFolder therefore uses the values already loaded here.
            MakeBackupCommandFolderAndFiles makeBackupCommandFolderAndFiles = new MakeBackupCommandFolderAndFiles();
            makeBackupCommandFolderAndFiles.environmentalGetOrSetting = this.environmentalGetOrSetting;

            string backupFolder = makeBackupCommandFolderAndFiles.GetBackupFolder();
            string backupFileListName = environmentalGetOrSetting.backupFileListPrefix;
            // An empty prefix logs E_BACKUP_COMMAND_003 and ends the process with exit code -1, so
            // nothing after this runs.
            if (string.IsNullOrEmpty(backupFileListName)) {
                EventlogUtil eventlogUtil = new EventlogUtil();
                eventlogUtil.setErrorEventLog(CommonConst.EVENTLOG_SOURCE_NAME_BACKUP_COMMAND, MessageConst.E_BACKUP_COMMAND_003);
                Environment.Exit(CommonConst.BACKUP_COMMNAND_RETURN_CODE_ERROR);
            }

            //末尾に_を付加
            if (backupFileListName.Substring(backupFileListName.Trim().Length - 1) != @"_") {
                backupFileListName = backupFileListName + @"_";
            }
            //バックアップ日時を付加
            backupFileListName = backupFileListName + backupDateTime + @".list";
            //バックアップ先フォルダを付加
            backupFileListName = backupFolder + backupFileListName;
            return backupFileListName;
        }

        /// <summary>
        /// バックアップフォルダ（時刻）を作る
        /// </summary>
        /// <returns></returns>
        public string GetNewBackupFolder() {
            StringUtil stringUtil = new StringUtil();

            String wkBackupFolder;

            // The date part is ToShortDateString with "/" removed, so its digit order follows the
            // current culture. The time part comes from the configured EXECUTION_TIME, not the
            // clock, so every run on the same day gets the same name. Colons are removed and "0"
            // is prepended before GetCutStringRight with 4. For example, "3:00" becomes "0300" and
            // "13:00" becomes "01300" before the cut.
            string executionTime = environmentalGetOrSetting.executionTime;
            //バックアップフォルダ時刻作成
            wkBackupFolder = DateTime.Now.ToShortDateString().Replace(@"/", "") +
                             stringUtil.GetCutStringRight(("0" + executionTime.Replace(":", "")), 4);

            return wkBackupFolder;
        }

        /// <summary>
        /// 世代数設定時一番古いバックアップフォルダを取得する
        /// </summary>
        /// <returns></returns>
        public string GetMostOldBackupFolder() {
            int numberOfGenerations;

            MakeBackupCommandFolderAndFiles makeBackupCommandFolderAndFiles;
            string backupFolder;
            // バックアップフォルダリスト
            FileUtil fileUtil;
            string[] backupFolderList;

            //戻り値
            string backupFolderMin = "";

            //世代数取得
            if (string.IsNullOrEmpty(environmentalGetOrSetting.numberOfGenerations)) {
                // A missing or non-numeric generation count logs E_BACKUP_COMMAND_005 with the raw
                // value and exits with code -1.
                EventlogUtil eventlogUtil = new EventlogUtil();
                eventlogUtil.setErrorEventLog(CommonConst.EVENTLOG_SOURCE_NAME_BACKUP_COMMAND, MessageConst.E_BACKUP_COMMAND_005 + environmentalGetOrSetting.numberOfGenerations + ")");
                Environment.Exit(CommonConst.BACKUP_COMMNAND_RETURN_CODE_ERROR);
            } else {
                StringUtil stringUtil = new StringUtil();
                if (!stringUtil.CheckNumString(environmentalGetOrSetting.numberOfGenerations)) {
                    EventlogUtil eventlogUtil = new EventlogUtil();
                    eventlogUtil.setErrorEventLog(CommonConst.EVENTLOG_SOURCE_NAME_BACKUP_COMMAND, MessageConst.E_BACKUP_COMMAND_005 + environmentalGetOrSetting.numberOfGenerations + ")");
                    Environment.Exit(CommonConst.BACKUP_COMMNAND_RETURN_CODE_ERROR);
                }
            }
            numberOfGenerations = int.Parse(environmentalGetOrSetting.numberOfGenerations);
            // Values outside 1 to 10 silently become 1. This method uses a fixed limit of 10,
            // while DelBeforeGeneration checks against MAX_NUMBER_OF_GENERATIONS instead.
            if (!(numberOfGenerations > 0 && numberOfGenerations < 11)) {
                numberOfGenerations = 1;
            }

            //環境設定共通クラス
            makeBackupCommandFolderAndFiles = new MakeBackupCommandFolderAndFiles();

            //バックアップ先フォルダ取得
            backupFolder = makeBackupCommandFolderAndFiles.GetBackupFolder();

            //バックアップ先フォルダの下で一番古いフォルダを取得する
            fileUtil = new FileUtil();
            // backupFolder comes from a fresh instance that re-read the settings file. An empty
            // UNC setting passes "" to GetSubfolderList.
            backupFolderList = fileUtil.GetSubfolderList(backupFolder);
            if (backupFolderList.Length > 0) {
                int i = 1;
                // The loop walks from the end and returns the entry numberOfGenerations places
                // from the end. Example: [A,B,C,D] with 2 generations gives C. If there are fewer
                // folders than generations, "" is returned. The result depends on the order
                // GetSubfolderList returns, which is not sorted here.
                for (int j = backupFolderList.Length - 1; j >= 0; j--) {
                    if (numberOfGenerations == i) {
                        backupFolderMin = backupFolderList[j];
                        break;
                    }
                    i++;
                }
            }
            return backupFolderMin;
        }

        /// <summary>
        /// 前世代を削除する
        /// </summary>
        public void DelBeforeGeneration() {
            StringUtil stringUtil = new StringUtil();
            // flg marks any invalid setting. Once it is set, the count falls back to 1 instead of
            // ending the process, so pruning still runs and keeps one entry.
            bool flg = false;
            //世代数
            int numberOfGenerations;

            //世代数取得
            if (string.IsNullOrEmpty(environmentalGetOrSetting.numberOfGenerations)) {
                EventlogUtil eventlogUtil = new EventlogUtil();
                eventlogUtil.setErrorEventLog(CommonConst.EVENTLOG_SOURCE_NAME_BACKUP_COMMAND, MessageConst.E_BACKUP_COMMAND_005 + environmentalGetOrSetting.numberOfGenerations + ")");
                flg = true;
            } else {
                //バックアップ世代数が数値であるか確認します。
                if (!stringUtil.CheckNumString(environmentalGetOrSetting.numberOfGenerations)) {
                    EventlogUtil eventlogUtil = new EventlogUtil();
                    eventlogUtil.setErrorEventLog(CommonConst.EVENTLOG_SOURCE_NAME_BACKUP_COMMAND, MessageConst.E_BACKUP_COMMAND_005 + environmentalGetOrSetting.numberOfGenerations + ")");
                    flg = true;
                }
            }

            //世代数取得
            numberOfGenerations = 0;
            // MAX_NUMBER_OF_GENERATIONS must be numeric, and the count must then lie between 1 and
            // that maximum. Example: max 5 with count 7 logs E_BACKUP_COMMAND_005 and falls back
            // to 1. A non-numeric max logs E_BACKUP_COMMAND_007 and also falls back to 1.
            if (stringUtil.CheckNumString(environmentalGetOrSetting.numberOfGenerationsMax)) {
                var iNumberOfGenerationsMax = int.Parse(environmentalGetOrSetting.numberOfGenerationsMax);
                if (!flg) {
                    numberOfGenerations = int.Parse(environmentalGetOrSetting.numberOfGenerations);
                    if (!(numberOfGenerations > 0 && numberOfGenerations < iNumberOfGenerationsMax + 1)) {
                        EventlogUtil eventlogUtil = new EventlogUtil();
                        eventlogUtil.setErrorEventLog(CommonConst.EVENTLOG_SOURCE_NAME_BACKUP_COMMAND, MessageConst.E_BACKUP_COMMAND_005 + environmentalGetOrSetting.numberOfGenerations + ")");
                        flg = true;
                    }
                }
            } else {
                EventlogUtil eventlogUtil = new EventlogUtil();
                eventlogUtil.setErrorEventLog(CommonConst.EVENTLOG_SOURCE_NAME_BACKUP_COMMAND, MessageConst.E_BACKUP_COMMAND_007 + environmentalGetOrSetting.numberOfGenerationsMax + ")");
                flg = true;
            }
            if (flg) {
                numberOfGenerations = 1;
            }

            MakeBackupCommandFolderAndFiles makeBackupCommandFolderAndFiles = new MakeBackupCommandFolderAndFiles();

            //バックアップ先フォルダ取得
            String backupFolder = makeBackupCommandFolderAndFiles.GetBackupFolder();

            FileUtil fileUtil = new FileUtil();
            //バックアップ先フォルダの下で一番古いフォルダを取得する
            var backupFolderList = fileUtil.GetSubfolderList(backupFolder);
            int i = 1;
            // Counting from the end of the list, the last numberOfGenerations folders are kept and
            // every earlier one is deleted recursively. Example: five folders with 2 generations
            // delete the first three. Read-only attributes are cleared first because a recursive
            // Delete fails on read-only files. The folder list is used in the order
            // GetSubfolderList returns it.
            for (int j = backupFolderList.Length - 1; j >= 0; j--) {
                //世代数より小さいフォルダは削除します
                if (!(numberOfGenerations >= i)) {
                    DirectoryInfo dirInfo = new DirectoryInfo(backupFolderList[j]);
                    RemoveReadonlyAttribute(dirInfo);
                    dirInfo.Delete(true);
                }
                i++;
            }

            //バックアップ対象リストファイルを検索し世代数より小さいバックアップ対象リストファイルを削除します。
            string[] backupFileListFolderList = System.IO.Directory.GetFiles(backupFolder, environmentalGetOrSetting.backupFileListPrefix + @"*.list");
            // The list files, unlike the folders, are sorted with the default string comparer
            // before the same keep-the-last-N rule is applied.
            i = 1;
            Array.Sort(backupFileListFolderList);
            for (int j = backupFileListFolderList.Length - 1; j >= 0; j--) {
                //世代数より小さいバックアップ対象リストファイルは削除します
                if (!(numberOfGenerations >= i)) {
                    System.IO.File.Delete(backupFileListFolderList[j]);
                }
                i++;
            }
        }


        /// <summary>
        /// Recursively clears ReadOnly on the folder, its files and every subfolder. Items that
        /// were ReadOnly get Attributes set to Normal, which also drops any other attributes they
        /// had, such as Hidden.
        /// </summary>
        public static void RemoveReadonlyAttribute(DirectoryInfo dirInfo) {
            //基のフォルダの属性を削除
            if ((dirInfo.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                dirInfo.Attributes = FileAttributes.Normal;
            //フォルダ内のすべてのファイルの属性を削除
            foreach (FileInfo fi in dirInfo.GetFiles()) {
                if ((fi.Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                    fi.Attributes = FileAttributes.Normal;
            }
            //サブフォルダの属性を回帰的に削除
            foreach (DirectoryInfo di in dirInfo.GetDirectories())
                RemoveReadonlyAttribute(di);
        }

        /// <summary>
        /// Turns the directory of a full path into a relative path by stripping the root. Example:
        /// "\\host\share\dir\f.txt" gives "host\share\dir", and "C:\data\f.txt" gives "C\data",
        /// with the drive letter kept as a plain folder name.
        /// </summary>
        public string MakeBackupFolderFromFullPath(string PathName) {
            try {
                string sPathName = Path.GetDirectoryName(PathName);
                if (!string.IsNullOrEmpty(sPathName) && sPathName.Substring(0, 1) == @"\") {
                    sPathName = sPathName.Substring(2);
                } else if (!string.IsNullOrEmpty(sPathName) && sPathName.Substring(0, 1) == "/") {
                    sPathName = sPathName.Substring(1).Replace("/", @"\");
                } else {
                    sPathName = sPathName.Substring(0, 1) + @"\" + sPathName.Substring(3);
                }
                return sPathName;
            } catch {
                throw;
            }
        }

    }
}

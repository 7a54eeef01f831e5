/*
 * Loads the backup settings from the INI file into public properties and writes selected values
 * back to the file. getSetupData must run first, because it is the only method here that sets
 * iniFileUtil.iniFileName; the setters and shutdown all go through that same IniFileUtil. Most
 * values stay raw strings. Only the interval and the execution flag are parsed, so a missing or
 * malformed value for either makes getSetupData throw. The mail password is decoded on read and
 * encoded on write, so the property holds the plain form in between.
 */
using Milestone.Utility;
using System;

namespace MilestoneBackupCommon.Common
{
    public class EnvironmentalGetOrSetting
    {
        /// <summary>
        /// iniファイルユーティリティ
        /// </summary>
        private IniFileUtil iniFileUtil;

        /// <summary>
        /// バックアップ対象リストファイル名
        /// </summary>
        public string targetFolderFileListFileName { get; set; }

        /// <summary>
        /// バックアップ実行感覚
        /// </summary>
        public int executionInterval { get; set; }
            /// <summary>
        /// バックアップ開始時刻
        /// </summary>
        public string executionTime { get; set; }
        /// <summary>
        /// バックアップ時刻監視幅(±分)
        /// </summary>
        public string monitoringMaxMin { get; set; }
        /// <summary>
        /// バックアップ実行済判定フラグ
        /// </summary>
        public bool executionFlg { get; set; }
        /// <summary>
        /// バックアップ実行コマンド
        /// </summary>
        public string executionCommand { get; set; }
        /// <summary>
        /// 次バックアップ予定時刻
        /// </summary>
        public string nextExecutionDate { get; set; }
        /// <summary>
        /// バックアップロケーション
        /// </summary>
        public string backupFolder { get; set; }
        /// <summary>
        /// バックアップフォルダUNC
        /// </summary>
        public string backupFolderUNC { get; set; }
        /// <summary>
        /// バックアップファイルリスト名ヘッダー
        /// </summary>
        public string backupFileListPrefix { get; set; }
        /// <summary>
        /// バックアップモード
        /// </summary>
        public string backupMode { get; set; }
        /// <summary>
        /// 世代数
        /// </summary>
        public string numberOfGenerations { get; set; }
        /// <summary>
        /// 世代数最大値
        /// </summary>
        public string numberOfGenerationsMax { get; set; }
        /// <summary>
        /// バックアップ後シャットダウンを行うか
        /// </summary>
        public string shutDownOn { get; set; }

        //メール
        public string useMail { get; set; }
        public string mailAddress { get; set; }
        public string smtpServer { get; set; }
        public string smtpPort { get; set; }
        public string userID { get; set; }
        public string passWord { get; set; }
        public string mailSubject { get; set; }
        public string mailContents { get; set; }
        /// <summary>
        /// errorLogFile is read from the ERROR_LOG section, not from MAIL. setSettingParam never
        /// writes it, and it never writes mailSubject or mailContents either, so those three change
        /// only when the file itself is edited.
        /// </summary>
        public string errorLogFile { get; set; }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public EnvironmentalGetOrSetting() {
            // The IniFileUtil starts with no file name; getSetupData supplies one before any read
            // or write.
            iniFileUtil = new IniFileUtil();
        }

        /// <summary>
        /// 環境設定情報取得
        /// </summary>
        public void getSetupData() {
            try {
                SystemUtil systemUtil = new SystemUtil();
                //環境設定セクション
                iniFileUtil.iniFileName = systemUtil.GetExePath() + "\\" +CommonConst.ENVIRONMENT_SETTING_FILE;
                // int.Parse throws on an empty or non-numeric EXECUTION_INTERVAL, and the catch
                // rethrows it. Every property assigned after this line then keeps its earlier
                // value.
                this.executionInterval = int.Parse(iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.EXECUTION_INTERVAL));
                this.executionTime = iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.EXECUTION_TIME);
                this.monitoringMaxMin = iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.MONITORING_MAX_MIN);
                // Boolean.Parse accepts only "True" or "False", in any case and with surrounding
                // whitespace allowed. That matches what setSetupDataExdcutionFlg writes through
                // bool.ToString. Any other text throws.
                this.executionFlg = Boolean.Parse(iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.EXECUTION_STATE));
                this.executionCommand = iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.EXECUTION_COMMANDO);
                this.nextExecutionDate = iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.NEXT_EXECUTION_DATE);
                this.backupFolder = iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.BACKUP_FOLDER);
                this.backupFolderUNC = iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.BACKUP_FOLDER_UNC);
                this.backupFileListPrefix = iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.BACKUP_FILE_LIST_PREFIX);
                this.backupMode = iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.BACKUP_MODE);
                this.numberOfGenerations = iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.NUMBER_OF_GENERATIONS);
                this.numberOfGenerationsMax = iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.MAX_NUMBER_OF_GENERATIONS);
                this.shutDownOn = iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.SHUTDOWN_ON);
                this.targetFolderFileListFileName = iniFileUtil.GetIni(CommonConst.BACKUP_TARGET_SECTION, CommonConst.TARGET_LIST_FOLDER_FILE_LIST_FILE_NAME);

                //メール
                this.useMail = iniFileUtil.GetIni(CommonConst.MAIL, CommonConst.USE_MAIL);
                this.mailAddress = iniFileUtil.GetIni(CommonConst.MAIL, CommonConst.MAIL_ADRESS);
                this.smtpServer = iniFileUtil.GetIni(CommonConst.MAIL, CommonConst.SMTP_SERVER);
                this.smtpPort = iniFileUtil.GetIni(CommonConst.MAIL, CommonConst.PORT);
                this.userID = iniFileUtil.GetIni(CommonConst.MAIL, CommonConst.USER_ID);
                // The password is decoded here and re-encoded in setSettingParam, so passWord
                // always holds the decoded form in memory.
                this.passWord = systemUtil.StringDecode(iniFileUtil.GetIni(CommonConst.MAIL, CommonConst.PASSWORD));
                this.mailSubject = iniFileUtil.GetIni(CommonConst.MAIL, CommonConst.SUBJECT);
                this.mailContents = iniFileUtil.GetIni(CommonConst.MAIL, CommonConst.MAIL_CONTENTS);
                this.errorLogFile = iniFileUtil.GetIni(CommonConst.ERROR_LOG, CommonConst.ERROR_LOG_FILE);
            } catch (Exception exc) {
                throw exc;
            } finally {
            }
        }

        /// <summary>
        /// バックアップ設定時の情報を更新する
        /// </summary>
        public void setSetupDataExdcutionFlg(bool setState) {
            try {
                // Only the file is updated; the in-memory executionFlg keeps its old value until
                // getSetupData runs again.
                iniFileUtil.SetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.EXECUTION_STATE, setState.ToString());
            } catch (Exception exc) {
                throw exc;
            } finally {
            }
        }
        /// <summary>
        /// 次回バックアップ予定時刻を設定する
        /// </summary>
        public void setNextBackupDateTime() {
            try {
                String wkNextExecutionDate;
                // Example: with executionInterval 7, the date part is today plus seven days. The
                // time part is EXECUTION_TIME read fresh from the file, not the executionTime
                // property, so an unsaved change to that property is not used.
                DateTime wkDateTime = DateTime.Now;
                //日時を実行間隔の日数進める
                wkDateTime = wkDateTime.AddDays(this.executionInterval);
                // The "/" in the custom format is replaced by the current culture's date
                // separator, so the stored text can differ between machines.
                wkNextExecutionDate = wkDateTime.ToString("yyyy/MM/dd") + " " + iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.EXECUTION_TIME);
                iniFileUtil.SetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.NEXT_EXECUTION_DATE, wkNextExecutionDate);
            } catch (Exception exc) {
                throw exc;
            } finally {
            }
        }

        /// <summary>
        /// バックアップツールで設定した情報を更新する
        /// </summary>
        public void setSettingParam() {
            // Writes back only the values listed below. EXECUTION_INTERVAL, MONITORING_MAX_MIN,
            // EXECUTION_STATE, EXECUTION_COMMANDO, the list prefix and the generation maximum stay
            // as they are in the file. This needs getSetupData to have set the file name first.
            try {
                iniFileUtil.SetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.EXECUTION_TIME, this.executionTime);
                iniFileUtil.SetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.BACKUP_FOLDER, this.backupFolder);
                iniFileUtil.SetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.BACKUP_FOLDER_UNC, this.backupFolderUNC);
                iniFileUtil.SetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.NUMBER_OF_GENERATIONS, this.numberOfGenerations);
                iniFileUtil.SetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.BACKUP_MODE, this.backupMode);
                // nextExecutionDate is written exactly as it is held in the property. It is not
                // recomputed from executionTime here; setNextBackupDateTime does that.
                iniFileUtil.SetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.NEXT_EXECUTION_DATE, nextExecutionDate);
                iniFileUtil.SetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.SHUTDOWN_ON, this.shutDownOn);

                //メール
                iniFileUtil.SetIni(CommonConst.MAIL, CommonConst.USE_MAIL, this.useMail);
                iniFileUtil.SetIni(CommonConst.MAIL, CommonConst.MAIL_ADRESS, this.mailAddress);
                iniFileUtil.SetIni(CommonConst.MAIL, CommonConst.SMTP_SERVER, this.smtpServer);
                iniFileUtil.SetIni(CommonConst.MAIL, CommonConst.PORT, this.smtpPort);
                iniFileUtil.SetIni(CommonConst.MAIL, CommonConst.USER_ID, this.userID);
                SystemUtil systemUtil = new SystemUtil();
                // The password is encoded before it is stored, which is the reverse of the decode
                // in getSetupData.
                iniFileUtil.SetIni(CommonConst.MAIL, CommonConst.PASSWORD, systemUtil.StringEncode(this.passWord));
            } catch (Exception exc) {
                throw exc;
            } finally {
            }
        }

        /// <summary>
        /// SHUTDOWN_ON is read from the file at call time, so a change made after getSetupData is
        /// still honoured. Only the exact string "1" triggers a shutdown. "shutdown -s -t 0" powers
        /// the machine off with no delay.
        /// </summary>
        public void shutdown() {
            try {
                string wkshutdown = iniFileUtil.GetIni(CommonConst.ENVIRONMENT_STTEING_SECTION, CommonConst.SHUTDOWN_ON);
                if (wkshutdown == "1")
                {
                    System.Diagnostics.Process.Start("shutdown", "-s -t 0");
                }

            }
            catch
            {
                throw;
            }
        }
    }
}

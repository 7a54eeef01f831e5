/*
 * Base class for the tests. Each constructor restores the shipped settings file in the executable
 * folder and clears the target list, the error log and the error-log folder left by earlier tests.
 * It also creates a unique temp work folder, which Dispose deletes.
 */
using System;
using System.IO;
using Milestone.Utility;
using MilestoneBackupCommon.Business;
using MilestoneBackupCommon.Common;
using Xunit;

// テストはすべて実行フォルダの同じ設定ファイルを使うため、順に実行します
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MilestoneBackupTools.Tests
{
    /// <summary>
    /// テスト共通: テストごとに出荷時の設定ファイルへ戻し、一時作業フォルダを用意します
    /// </summary>
    public abstract class TestBase : IDisposable
    {
        protected const string SECTION = CommonConst.ENVIRONMENT_STTEING_SECTION;
        protected readonly string ExeDir = new SystemUtil().GetExePath();
        protected readonly string Work = Path.Combine(Path.GetTempPath(), "mbt-" + Guid.NewGuid().ToString("N"));
        protected readonly IniFileUtil Setting = new IniFileUtil();

        protected TestBase()
        {
            Setting.iniFileName = Path.Combine(ExeDir, CommonConst.ENVIRONMENT_SETTING_FILE);
            // Overwrites the live settings file with original.setting, so changes a previous test
            // made through Setting do not carry over.
            File.Copy(Path.Combine(ExeDir, "original.setting"), Setting.iniFileName, true);
            // File.Delete does not throw when the file is missing, unlike Directory.Delete, which
            // is why the folder below needs an Exists check.
            File.Delete(Path.Combine(ExeDir, "BackupTarget.txt"));
            File.Delete(Path.Combine(ExeDir, "ErrorLog.txt"));
            if (Directory.Exists(Path.Combine(ExeDir, "ERROR_LOG")))
            {
                Directory.Delete(Path.Combine(ExeDir, "ERROR_LOG"), true);
            }
            Directory.CreateDirectory(Work);
            // The error flag is static and outlives each test instance, so it is reset here.
            StaticDataCommon.ErrorFlg = false;
        }

        public virtual void Dispose()
        {
            Directory.Delete(Work, true);
        }

        protected static string MakeFile(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// メール設定（127.0.0.1 のテスト用SMTPサーバ宛て）
        /// </summary>
        protected void SetMail(int port)
        {
            Setting.SetIni(CommonConst.MAIL, CommonConst.USE_MAIL, "1");
            Setting.SetIni(CommonConst.MAIL, CommonConst.MAIL_ADRESS, "admin@backup-test.example");
            Setting.SetIni(CommonConst.MAIL, CommonConst.SMTP_SERVER, "127.0.0.1");
            Setting.SetIni(CommonConst.MAIL, CommonConst.PORT, port.ToString());
            Setting.SetIni(CommonConst.MAIL, CommonConst.USER_ID, "user");
            // The password is stored in its StringEncode form, which StringDecode turns back into
            // the text, as the round-trip test shows.
            Setting.SetIni(CommonConst.MAIL, CommonConst.PASSWORD, new SystemUtil().StringEncode("secret"));
        }
    }
}

/*
 * Runs the backup pipeline end to end against real files. Each test builds a source folder holding
 * three files at different depths plus one separate file, lists them in BackupTarget.txt in the
 * executable folder, and sends backups to a dest folder whose machine-name subfolder holds one
 * folder per generation. RunBackup drives the steps in a fixed order, handing each step's list to
 * the next. The tests then inspect the copied files, the per-generation .list files, the error
 * folder, ErrorLog.txt, outgoing mail and saved settings. Settings live in the ini through
 * Setting, and StaticDataCommon.ErrorFlg is a static flag read after a run.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Milestone.Utility;
using MilestoneBackupCommand.Business;
using MilestoneBackupCommon.Business;
using MilestoneBackupCommon.Common;
using Xunit;

namespace MilestoneBackupTools.Tests
{
    /// <summary>
    /// バックアップコマンド（MilestoneBackupCommand）: プロダクトキー確認の後の処理を Program.Main と同じ順に実行します
    /// </summary>
    public class BackupCommandTests : TestBase
    {
        private readonly string source;
        private readonly string single;
        private readonly string machineFolder;

        /// <summary>
        /// Target list lines are a type letter, a tab and a path: D for the source folder and F for
        /// the single file. MakeFile returns the path it wrote, which is why single takes its
        /// result.
        /// </summary>
        public BackupCommandTests()
        {
            source = Path.Combine(Work, "source");
            MakeFile(source + "/a.txt", "a1");
            MakeFile(source + "/sub/b.txt", "b1");
            MakeFile(source + "/sub/deep/c.txt", "c1");
            single = MakeFile(Path.Combine(Work, "single.txt"), "s1");
            File.WriteAllLines(Path.Combine(ExeDir, "BackupTarget.txt"), new[] { "D\t" + source, "F\t" + single });
            Setting.SetIni(SECTION, CommonConst.BACKUP_FOLDER_UNC, Path.Combine(Work, "dest"));
            // All expected copies and list files are looked up under this machine-name folder
            // inside the destination set just above.
            machineFolder = Path.Combine(Work, "dest", Environment.MachineName);
        }

        /// <summary>
        /// Program.Main と同じ順にバックアップを実行
        /// </summary>
        private void RunBackup(string executionTime)
        {
            // The execution time is stored before getSetupData reads the settings, because it
            // fixes both the generation folder name and the time part of the next execution date.
            Setting.SetIni(SECTION, CommonConst.EXECUTION_TIME, executionTime);
            EnvironmentalGetOrSetting environmentalGetOrSetting = new EnvironmentalGetOrSetting();
            environmentalGetOrSetting.getSetupData();
            // The execution flag is raised for the whole run and lowered at the end; the
            // full-backup test asserts that EXECUTION_STATE reads False afterwards.
            environmentalGetOrSetting.setSetupDataExdcutionFlg(true);
            MakeBackupFolderList makeBackupFolderList = new MakeBackupFolderList();
            makeBackupFolderList.environmentalGetOrSetting = environmentalGetOrSetting;
            // Each step reads the list field filled by the one before it: folders, then files,
            // then the subset left to copy after comparison. So each assignment must follow the
            // previous CommandProsess call.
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
            // Writes the next execution date from the execution time and interval. With no
            // interval set the tests expect the next day; with 7 they expect seven days later.
            environmentalGetOrSetting.setNextBackupDateTime();
            environmentalGetOrSetting.setSetupDataExdcutionFlg(false);
        }

        /// <summary>
        /// 世代フォルダ名（日付＋実行時刻）
        /// </summary>
        private static string Generation(string time)
        {
            // The current short date with its slashes removed, followed by the time without its
            // colon, so 01:00 contributes 0100. Because it reads DateTime.Now, it only matches
            // folders made on the same day.
            return DateTime.Now.ToShortDateString().Replace("/", "") + time.Replace(":", "");
        }

        /// <summary>
        /// 世代フォルダ内のバックアップ先（元のフォルダ構成を保持）
        /// </summary>
        private string Copied(string time, string file)
        {
            // The source path is absolute, so its leading slash is trimmed; otherwise Path.Combine
            // would return it alone and drop the machine and generation folders. The copy thus
            // mirrors the whole source path beneath the generation folder.
            return Path.Combine(machineFolder, Generation(time), file.TrimStart('/'));
        }

        private string[] Names(string[] paths)
        {
            // Reduces paths to bare names and sorts them, so comparisons don't depend on the order
            // in which the file system lists entries.
            return paths.Select(Path.GetFileName).OrderBy(name => name).ToArray();
        }

        [Fact]
        public void FullBackupCopiesEveryFileWithItsFoldersAndWritesList()
        {
            // Mode 1 is the value the settings form saves for its overwrite option.
            Setting.SetIni(SECTION, CommonConst.BACKUP_MODE, "1");
            RunBackup("01:00");

            foreach (string file in new[] { source + "/a.txt", source + "/sub/b.txt", source + "/sub/deep/c.txt", single })
            {
                // Every source file, including the one three levels deep, must reappear with the
                // same content at its mirrored path in the 01:00 generation.
                Assert.Equal(File.ReadAllText(file), File.ReadAllText(Copied("01:00", file)));
            }
            // The list file sits beside the generation folders and is named after the generation.
            // It records subfolders found while walking the target as D lines. The trailing tab in
            // each expectation makes the path a whole field rather than a prefix of a longer one.
            string list = File.ReadAllText(Path.Combine(machineFolder, "BackupFileList_" + Generation("01:00") + ".list"));
            Assert.Contains("F\t" + single + "\t", list);
            Assert.Contains("F\t" + source + "/sub/deep/c.txt\t", list);
            Assert.Contains("D\t" + source + "/sub/deep\t", list);
            Assert.False(StaticDataCommon.ErrorFlg);
            Assert.Equal("False", Setting.GetIni(SECTION, CommonConst.EXECUTION_STATE));
            // With no interval set, the next date is one day later, formatted yyyy/MM/dd, followed
            // by the run's time.
            Assert.Equal(DateTime.Now.AddDays(1).ToString("yyyy/MM/dd") + " 01:00", Setting.GetIni(SECTION, CommonConst.NEXT_EXECUTION_DATE));
        }

        [Fact]
        public void DifferentialBackupRotatesOldestGenerationAndCopiesOnlyChanges()
        {
            // Two generations and a seven-day interval; the first two runs each create a
            // generation and copy everything.
            Setting.SetIni(SECTION, CommonConst.NUMBER_OF_GENERATIONS, "2");
            Setting.SetIni(SECTION, CommonConst.EXECUTION_INTERVAL, "7");
            RunBackup("01:00");
            RunBackup("02:00");
            string a = source + "/a.txt";
            string c = source + "/sub/deep/c.txt";
            File.WriteAllText(a, "a2");
            // a gets new content and a modification time an hour ahead, while c gets new content
            // but keeps its old time. The 03:00 generation ends up with a2 but still c1, showing
            // that changes are picked by modification time, not by content.
            File.SetLastWriteTime(a, DateTime.Now.AddHours(1));
            DateTime cTime = File.GetLastWriteTime(c);
            File.WriteAllText(c, "c2");
            File.SetLastWriteTime(c, cTime);

            // 2世代目までは全体、3回目は一番古い01:00の世代を03:00に移し、その時点からの変更分だけを複写
            RunBackup("03:00");
            // Only two generation folders remain after the third run. The 02:00 one is left as it
            // was, so a there is still a1.
            Assert.Equal(new[] { Generation("02:00"), Generation("03:00") }, Names(Directory.GetDirectories(machineFolder)));
            Assert.Equal("a2", File.ReadAllText(Copied("03:00", a)));
            Assert.Equal("c1", File.ReadAllText(Copied("03:00", c)));
            Assert.Equal("a1", File.ReadAllText(Copied("02:00", a)));
            // Each surviving generation keeps exactly one list file, so the 01:00 list is gone
            // along with its folder.
            Assert.Equal(new[] { "BackupFileList_" + Generation("02:00") + ".list", "BackupFileList_" + Generation("03:00") + ".list" },
                Names(Directory.GetFiles(machineFolder, "*.list")));
            Assert.False(StaticDataCommon.ErrorFlg);

            // 世代数を減らすと、世代数を超えた世代フォルダと対象リストは削除
            Setting.SetIni(SECTION, CommonConst.NUMBER_OF_GENERATIONS, "1");
            RunBackup("04:00");
            Assert.Equal(new[] { Generation("04:00") }, Names(Directory.GetDirectories(machineFolder)));
            Assert.Equal(new[] { "BackupFileList_" + Generation("04:00") + ".list" }, Names(Directory.GetFiles(machineFolder, "*.list")));

            // 同じ世代フォルダが既にあれば警告を記録し、そのフォルダへバックアップ
            RunBackup("04:00");
            // The warning goes to ErrorLog.txt in the executable folder and raises the static
            // ErrorFlg.
            Assert.True(StaticDataCommon.ErrorFlg);
            Assert.Contains(MessageConst.W_BACKUP_COMMAND_001, File.ReadAllText(Path.Combine(ExeDir, "ErrorLog.txt")));

            // 次回実行日は実行間隔の日数後
            Assert.Equal(DateTime.Now.AddDays(7).ToString("yyyy/MM/dd") + " 04:00", Setting.GetIni(SECTION, CommonConst.NEXT_EXECUTION_DATE));
        }

        [Fact]
        public void FileThatCannotBeCopiedGoesToErrorFolderAndErrorMailIsSent()
        {
            // A local SMTP server receives the error mail and is disposed when the test ends.
            using (SmtpTestServer smtp = new SmtpTestServer())
            {
                Setting.SetIni(SECTION, CommonConst.BACKUP_MODE, "1");
                // Points the mail settings at the test server's port.
                SetMail(smtp.Port);
                // バックアップ先の同名ファイルを使用中にして複写を失敗させる
                using (new FileStream(MakeFile(Copied("01:00", single), "old"), FileMode.Open, FileAccess.Read, FileShare.None))
                {
                    // The destination copy of single is held open with FileShare.None, so copying
                    // over it fails during the run; the stream closes right after.
                    RunBackup("01:00");
                }

                // A failed file goes under a fixed error folder inside the generation, and the
                // first failure gets the index 00000000. The folder holds an info text naming the
                // source and a copy of the source itself, so it contains s1 rather than the locked
                // old content.
                string errorFolder = Path.Combine(machineFolder, Generation("01:00"), "#### Error_File #####", "Error_File_00000000");
                Assert.Contains("Error File : " + single, File.ReadAllText(Path.Combine(errorFolder, "Error_File_Info.txt")));
                Assert.Equal("s1", File.ReadAllText(Path.Combine(errorFolder, "single.txt")));
                // The other files are still copied, so one failure does not stop the run.
                Assert.Equal("b1", File.ReadAllText(Copied("01:00", source + "/sub/b.txt")));
                Assert.True(StaticDataCommon.ErrorFlg);
                Assert.Contains(single, File.ReadAllText(Path.Combine(ExeDir, "ErrorLog.txt")));

                // Program.Main: 処理中にエラーがあればエラーログを添付してメール送信
                new SendMail().SendErrorMail();
                // The returned text includes the headers and is passed to Attachment to read the
                // attached log.
                string mail = smtp.WaitForMessage();
                // ユーザIDとパスワードはSTARTTLSで暗号化した後に送る（サーバはその前の認証と送信を拒否）
                Assert.Contains("AUTH user", mail);
                Assert.Contains("To: admin@backup-test.example", mail);
                Assert.Contains(single, SmtpTestServer.Attachment(mail));
                // Sending moves ErrorLog.txt into the ERROR_LOG folder under a name matching
                // ErrorLog.txt_*.txt, so no log is left in the executable folder.
                Assert.False(File.Exists(Path.Combine(ExeDir, "ErrorLog.txt")));
                Assert.Single(Directory.GetFiles(Path.Combine(ExeDir, "ERROR_LOG"), "ErrorLog.txt_*.txt"));

                // 同じ分のうちに次のエラー通知があっても、エラーログを退避してメール送信
                Thread.Sleep(1000);
                // A new log written one second later must also be archived, which leaves two
                // archive files. A second archive that reused the first name would leave a count
                // of one.
                MakeFile(Path.Combine(ExeDir, "ErrorLog.txt"), "second");
                new SendMail().SendErrorMail();
                Assert.Equal(2, Directory.GetFiles(Path.Combine(ExeDir, "ERROR_LOG"), "ErrorLog.txt_*.txt").Length);
            }
        }

        [Fact]
        public void MissingTargetFileIsRecordedAndBackupGoesOn()
        {
            // 対象リストにあるが存在しないファイルは、エラーフォルダへも複写できない
            string missing = Path.Combine(Work, "missing.txt");
            // The missing file comes first in the list, so it takes index 00000000, and the folder
            // listed after it is still backed up.
            File.WriteAllLines(Path.Combine(ExeDir, "BackupTarget.txt"), new[] { "F\t" + missing, "D\t" + source });
            Setting.SetIni(SECTION, CommonConst.BACKUP_MODE, "1");
            RunBackup("01:00");

            // Although nothing could be copied, the info text in the error folder still records
            // the missing path.
            string errorFolder = Path.Combine(machineFolder, Generation("01:00"), "#### Error_File #####", "Error_File_00000000");
            Assert.Contains("Error File : " + missing, File.ReadAllText(Path.Combine(errorFolder, "Error_File_Info.txt")));
            Assert.Equal("b1", File.ReadAllText(Copied("01:00", source + "/sub/b.txt")));
            Assert.True(StaticDataCommon.ErrorFlg);
            Assert.Contains(missing, File.ReadAllText(Path.Combine(ExeDir, "ErrorLog.txt")));
        }

        [Fact]
        public void ShutdownOnRunsShutdownCommand()
        {
            // 本物の shutdown ではなく、PATH の先頭に置いた記録用スクリプトを実行させる
            string called = Path.Combine(Work, "called.txt");
            // The script is named shutdown and writes its arguments to called.txt. chmod makes it
            // executable, and putting Work first on PATH makes it found before the system command.
            string script = MakeFile(Path.Combine(Work, "shutdown"), "#!/bin/sh\necho \"$@\" > " + called + "\n");
            Process.Start("chmod", "+x " + script).WaitForExit();
            // Written before getSetupData, so the loaded settings include it.
            Setting.SetIni(SECTION, CommonConst.SHUTDOWN_ON, "1");
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", Work + ":" + path);
            try
            {
                EnvironmentalGetOrSetting environmentalGetOrSetting = new EnvironmentalGetOrSetting();
                environmentalGetOrSetting.getSetupData();
                environmentalGetOrSetting.shutdown();
                // The output is awaited by polling, up to 100 tries of 100 ms (ten seconds), until
                // called.txt exists and is non-empty.
                for (int i = 0; i < 100 && !(File.Exists(called) && new FileInfo(called).Length > 0); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal("-s -t 0", File.ReadAllText(called).Trim());
            }
            finally
            {
                // PATH is restored even when an assertion fails, because environment variables are
                // shared by the whole test process.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }

        [Fact]
        public void CommandWithoutProductKeyExitsWithErrorLog()
        {
            string eventLog = Path.Combine(Work, "eventlog");
            // The built executable runs under mono as its own process. MONO_IOMAP=all lets Mono
            // map Windows-style paths, and MONO_EVENTLOG_TYPE local:<folder> makes event log
            // writes land as files under that folder.
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Path.Combine(ExeDir, "MilestoneBackupCommand.exe") + "\"");
            info.UseShellExecute = false;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            info.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + eventLog;
            using (Process process = Process.Start(info))
            {
                process.WaitForExit();
                // With no product key, the process ends with exit code 255.
                Assert.Equal(255, process.ExitCode);
            }
            Assert.Contains(MessageConst.E_BACKUP_COMMAND_008, File.ReadAllText(Path.Combine(ExeDir, "ErrorLog.txt")));
            // The same message reaches both ErrorLog.txt and the event log, whose entries appear
            // as files in an Application subfolder; the first file is read.
            Assert.Contains(MessageConst.E_BACKUP_COMMAND_008, File.ReadAllText(Directory.GetFiles(Path.Combine(eventLog, "Application"))[0]));
        }
    }
}

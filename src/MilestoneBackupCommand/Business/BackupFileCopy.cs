/*
 * Copies the entries chosen by the compare step into a new generation folder under the backup
 * root. In full mode it creates an empty folder. Otherwise it renames the earlier backup folder to
 * the new name, so unchanged files carry over and changed files are copied over them. Each failed
 * folder creation or file copy is recorded in its own numbered subfolder of the error folder and
 * in the error log, sets the global error flag, and the loop moves on. Afterwards older
 * generations are removed through DelBeforeGeneration.
 */
using Milestone.Utility;
using MilestoneBackupCommon.Business;
using MilestoneBackupCommon.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace MilestoneBackupCommand.Business
{
    /// <summary>
    /// backupCopyFileList holds tab-separated kind, path and time lines. Field 0 is F for a file;
    /// any other value is handled as a folder entry.
    /// </summary>
    public class BackupFileCopy : CommandProcessCommon
    {
        public EnvironmentalGetOrSetting environmentalGetOrSetting { get; set; }
        public List<string> backupCopyFileList { get; set; }

        public BackupFileCopy() { }


        public override void MainProcess()
        {
            try
            {
                this.StartBackupFileCopy();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

        private void StartBackupFileCopy()
        {
            try
            {
                MakeBackupCommandFolderAndFiles makeBackupCommandFolderAndFiles = new MakeBackupCommandFolderAndFiles();

                // 作成フォルダ取得
                string backupFolder = makeBackupCommandFolderAndFiles.GetBackupFolder();

                // 前回作成フォルダ取得
                string mostOldBackupFolder = makeBackupCommandFolderAndFiles.GetMostOldBackupFolder();

                // バックアップフォルダの作成
                string backupPath = backupFolder + makeBackupCommandFolderAndFiles.GetNewBackupFolder();

                // バックアップ方法確認(0:差分バックアップ、1:最新全体バックアップ)
                int backupMode = int.Parse(environmentalGetOrSetting.backupMode);

                // This is the same fallback as in the compare step, so both steps agree on the
                // mode when no earlier folder exists.
                if (string.IsNullOrEmpty(mostOldBackupFolder))
                {
                    backupMode = 1;
                }

                if (backupMode == 1)
                {
                    Directory.CreateDirectory(backupPath);
                }
                else
                {
                    // If the target name already exists, the earlier folder stays where it is and
                    // files go into the existing folder. This is logged as a warning but still
                    // sets the error flag, which later triggers the error mail.
                    if (Directory.Exists(backupPath))
                    {
                        BusinessCommon businessCommon = new BusinessCommon();
                        businessCommon.ErrorMsg = "コピー先バックアップフォルダが既に存在しています。" + "\r\n" + "既存フォルダーにバックアップされます。";
                        businessCommon.MakeErrorFile();
                        StaticDataCommon.ErrorFlg = true;
                        EventlogUtil eventlogUtil = new EventlogUtil();
                        eventlogUtil.setWarningEventLog("MilestoneBackupCommand", "コピー先バックアップフォルダが既に存在しています。" + "\r\n" + "既存フォルダーにバックアップされます。");
                    }
                    else
                    {
                        // Directory.Move renames the earlier generation into the new name. If the
                        // move throws, the exception reaches Main and nothing is copied.
                        Directory.Move(mostOldBackupFolder, backupPath);
                    }
                }

                // エラーフォルダー削除
                for (int i = 0; i < 99999999; i++)
                {
                    string errorBackupPath = backupPath + @"\#### Error_File #####\Error_File_" + i.ToString("00000000");
                    if (Directory.Exists(errorBackupPath))
                    {
                        Directory.Delete(errorBackupPath, true);
                    }
                    else
                    {
                        break;
                    }
                }

                // Numbers this run's error subfolders from 00000000 upward. It rises once per
                // failure, so each failed item gets its own folder: the first failure uses
                // 00000000, the second 00000001.
                int errorFileCount = 0;

                if (backupFolder.Substring(backupFolder.Trim().Length - 1, 1) != @"\")
                {
                    backupFolder = backupFolder + @"\";
                }

                foreach (string copyFile in backupCopyFileList)
                {
                    string[] copyFileInfo = copyFile.Split(char.Parse("\t"));

                    string copyFileBackupDir = "";
                    // Both branches build the same target, which mirrors the source path under the
                    // new backup folder through MakeBackupFolderFromFullPath.
                    if (copyFileInfo[0] == "F")
                    {
                        copyFileBackupDir = backupPath + "\\" + makeBackupCommandFolderAndFiles.MakeBackupFolderFromFullPath(copyFileInfo[1]);
                    }
                    else
                    {
                        copyFileBackupDir = backupPath + "\\" + makeBackupCommandFolderAndFiles.MakeBackupFolderFromFullPath(copyFileInfo[1]);
                    }
                    
                    // For folder entries this creation is the only action; nothing is copied for
                    // them.
                    if (!Directory.Exists(copyFileBackupDir))
                    {
                        try
                        {
                            Directory.CreateDirectory(copyFileBackupDir);
                        }
                        catch (System.Exception ex)
                        {
                            // A failed creation is written to Error_File_Info.txt in a new error
                            // subfolder. The file copy below is still attempted for the same
                            // entry.
                            string errorBackupPath = backupPath + @"\#### Error_File #####\" + "Error_File_" + errorFileCount.ToString("00000000");
                            if (!Directory.Exists(errorBackupPath))
                            {
                                Directory.CreateDirectory(errorBackupPath);
                            }
                            FileUtil fileUtil = new FileUtil();
                            fileUtil.OpenTxtFile(errorBackupPath + @"\Error_File_Info.txt", "A", System.Text.Encoding.UTF8);
                            fileUtil.WriteLine(System.DateTime.Now.ToString());
                            fileUtil.WriteLine("バックアップフォルダの作成でエラーが発生しました。詳細は、ErrorLogを参照してください。");
                            fileUtil.WriteLine("Error Directory : " + copyFileBackupDir);
                            fileUtil.WriteLine("");
                            fileUtil.CloseTxtFile();
                            errorFileCount += 1;

                            // Source is replaced with the folder path so that MakeErrorFile logs
                            // which folder failed.
                            ex.Source = copyFileBackupDir;

                            BusinessCommon businessCommon = new BusinessCommon();
                            businessCommon.ErrorExp = ex;
                            businessCommon.MakeErrorFile();
                            StaticDataCommon.ErrorFlg = true;
                        }
                        
                    }

                    if (copyFileInfo[0] == "F")
                    {
                        string errorBackupFile = "";
                        try
                        {
                            errorBackupFile = copyFileInfo[1];
                            // バックアップ先に同じ名前のファイルが存在するときは、ReadOnly、Hidden属性がSetされていると上書きで落ちるためここで対処する
                            if (System.IO.File.Exists(copyFileBackupDir + "\\" + Path.GetFileName(copyFileInfo[1])))
                            {
                                // Attributes are read once, and the file is set to Normal when
                                // either flag is set. This also clears any other attributes it
                                // had.
                                FileAttributes fi = System.IO.File.GetAttributes(copyFileBackupDir + "\\" + Path.GetFileName(copyFileInfo[1]));
                                if ((fi & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                                {
                                    System.IO.File.SetAttributes(copyFileBackupDir + "\\" + Path.GetFileName(copyFileInfo[1]), FileAttributes.Normal);
                                }
                                if ((fi & FileAttributes.Hidden) == FileAttributes.Hidden)
                                {
                                    System.IO.File.SetAttributes(copyFileBackupDir + "\\" + Path.GetFileName(copyFileInfo[1]), FileAttributes.Normal);
                                }
                            }
                            // Overwrite is true, so a copy carried over in the renamed earlier
                            // folder is replaced.
                            System.IO.File.Copy(copyFileInfo[1], copyFileBackupDir + "\\" + Path.GetFileName(copyFileInfo[1]), true);
                        }
                        catch (System.Exception ex)
                        {
                            string errorBackupPath = backupPath + @"\#### Error_File #####\" + "Error_File_" + errorFileCount.ToString("00000000");
                            if (!Directory.Exists(errorBackupPath))
                            {
                                Directory.CreateDirectory(errorBackupPath);
                            }
                            FileUtil fileUtil = new FileUtil();
                            fileUtil.OpenTxtFile(errorBackupPath + @"\Error_File_Info.txt", "A", System.Text.Encoding.UTF8);
                            fileUtil.WriteLine(System.DateTime.Now.ToString());
                            fileUtil.WriteLine("バックアップファイルの複写でエラーが発生しました。詳細は、ErrorLogを参照してください。");
                            fileUtil.WriteLine("Error File : " + copyFileInfo[1]);
                            fileUtil.WriteLine("");
                            fileUtil.CloseTxtFile();


                            try
                            {
                                // The source is also copied into the error subfolder, so a copy of
                                // it is kept even though the normal target failed.
                                System.IO.File.Copy(copyFileInfo[1], errorBackupPath + @"\" + Path.GetFileName(copyFileInfo[1]), true);
                            }
                            catch
                            {
                                // 複写元が存在しない、または使用中のときは、エラーの記録のみ行い次のファイルへ進む
                            }
                            errorFileCount += 1;

                            // Source is replaced with the source file path so that the error log
                            // names the failed file.
                            ex.Source = errorBackupFile;

                            BusinessCommon businessCommon = new BusinessCommon();
                            businessCommon.ErrorExp = ex;
                            businessCommon.MakeErrorFile();
                            StaticDataCommon.ErrorFlg = true;
                            EventlogUtil eventlogUtil = new EventlogUtil();
                            eventlogUtil.setErrorEventLog("MilestoneBackupCommand", "ファイルコピーに失敗しました。指定したファイルのバックアップはエラーフォルダにコピーされます。" + "\r\n\r\n" + ex.Message);
                        }
                    }
                }

                // 以前の世代のバックアップを削除
                makeBackupCommandFolderAndFiles.DelBeforeGeneration();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }

    }
}

/*
 * Expands the target list into every file and folder to back up and writes them to this run's list
 * file. Input lines are tab-separated, with a kind in field 0 and a path in field 1. D entries are
 * walked recursively; other entries are taken as single files. A first pass writes F lines of path
 * and last-write time for files, and a second pass writes D lines for subfolders, with path-keyed
 * hashtables dropping duplicates. The same lines, files first, are kept in backupFileList for the
 * compare step, and the written file is what the next run compares against.
 */
using Milestone;
using Milestone.Utility;
using MilestoneBackupCommon.Business;
using MilestoneBackupCommon.Common;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;

namespace MilestoneBackupCommand.Business
{
    public class MakeBackupFileList : CommandProcessCommon
    {
        [DllImport("imagehlp.Dll", EntryPoint = "MakeSureDirectoryPathExists")]
        public static extern void MakeSureDirectoryPathExists(string folderName);


        public EnvironmentalGetOrSetting environmentalGetOrSetting { get; set; }
        /// <summary>
        /// Main sets this from the folder-list step before MainProcess runs.
        /// </summary>
        public List<string> backupFolderList { get; set; }
        public List<string> backupFileList { get; set; }

        /// <summary>
        /// The property is always null here, so each instance starts with an empty list that
        /// WriteFileList appends to.
        /// </summary>
        public MakeBackupFileList()
        {
            if (backupFileList == null)
            {
                backupFileList = new List<string>();
            }
        }

        public override void MainProcess()
        {
            try
            {
                this.WriteFileList();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }
                
        private void WriteFileList()
        {
            try
            {
                FileUtil fileUtil = new FileUtil();
                BusinessCommon businessCommon = new BusinessCommon();

                MakeBackupCommandFolderAndFiles makeBackupCommandFolderAndFiles = new MakeBackupCommandFolderAndFiles();


                // 作成フォルダ取得
                string backupFolder = makeBackupCommandFolderAndFiles.GetBackupFolder();
                // An empty root ends the process with the error code before anything is written.
                if (string.IsNullOrEmpty(backupFolder))
                {
                    StaticDataCommon.ErrorFlg = true;
                    businessCommon.ErrorMsg = "バックアップ先フォルダが設定されていません。";
                    businessCommon.MakeErrorFile();
                    EventlogUtil eventlogUtil = new EventlogUtil();
                    eventlogUtil.setErrorEventLog("MilestoneBackupCommand", "バックアップ先フォルダが設定されていません。");

                    System.Environment.Exit(CommonConst.BACKUP_COMMNAND_RETURN_CODE_ERROR);
                }
                // A missing root is created. If creation fails, the error goes to the event log
                // and is passed up to Main, ending the run.
                if (!Directory.Exists(backupFolder))
                {
                    try
                    {
                        Directory.CreateDirectory(backupFolder);
                    }
                    catch(Exception ex)
                    {
                        EventlogUtil eventlogUtil = new EventlogUtil();
                        eventlogUtil.setErrorEventLog("MilestoneBackupCommand", "メッセージ" + ex.Message + "\r\n" + ex.StackTrace + "\r\n" + "バックアップフォルダの作成に失敗しました。");
                        throw ex;
                    }
                }

                // 作成ファイル取得
                string makeFileName = makeBackupCommandFolderAndFiles.GetBackupFileListName();

                // FileList refers to the caller's list object; both passes below read it.
                List<string> FileList = backupFolderList;

                // バックアップ対象リストの作成
                fileUtil.OpenTxtFile(makeFileName, "W", System.Text.Encoding.UTF8);

                // ファイルリスト先に出力
                Hashtable makeBackupFileHashtable=new Hashtable();
                // firstFileAdd collects file lines in scan order, so backupFileList receives files
                // before folders.
                List<string> firstFileAdd=new List<string>();
                for (int i = 0; i < FileList.Count; i++)
                {
                    string[] fileFolderData = FileList[i].Split(char.Parse("\t"));
                    try
                    {
                        // Any kind other than D is handled as a single file path.
                        if (fileFolderData[0] == "D")
                        {
                            // If GetFilesMostDeep throws, the whole entry is skipped through the
                            // outer catch.
                            string[] files = fileUtil.GetFilesMostDeep(fileFolderData[1], "*.*");

                            foreach (string file in files)
                            {
                                // A file reached through more than one listed folder is written
                                // once. The stored time string only serves as a presence check.
                                string hashValue = (string)makeBackupFileHashtable[file];
                                if (hashValue == null)
                                {
                                    try
                                    {
                                        fileUtil.WriteLine("F" + "\t" + file + "\t" + File.GetLastWriteTime(file));
                                        makeBackupFileHashtable.Add(file, File.GetLastWriteTime(file).ToString());
                                        firstFileAdd.Add("F" + "\t" + file + "\t" + File.GetLastWriteTime(file));
                                    }
                                    catch (System.Exception ex)
                                    {
                                        // A failure for one file is logged with the listed folder
                                        // as Source, and the scan continues with the next file.
                                        ex.Source = fileFolderData[1];
                                        businessCommon = new BusinessCommon();
                                        businessCommon.ErrorExp = ex;
                                        businessCommon.MakeErrorFile();
                                        StaticDataCommon.ErrorFlg = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Single-file entries have no inner try, so a failure here is caught
                            // by the outer handler for the whole entry.
                            string hashValue = (string)makeBackupFileHashtable[fileFolderData[1]];
                            if (hashValue == null)
                            {
                                // For a path that does not exist, File.GetLastWriteTime returns a
                                // fixed early time instead of throwing, so such a line is still
                                // written.
                                fileUtil.WriteLine("F" + "\t" + fileFolderData[1] + "\t" + File.GetLastWriteTime(fileFolderData[1]));
                                makeBackupFileHashtable.Add(fileFolderData[1], File.GetLastWriteTime(fileFolderData[1]).ToString());
                                firstFileAdd.Add("F" + "\t" + fileFolderData[1] + "\t" + File.GetLastWriteTime(fileFolderData[1]));
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        ex.Source = fileFolderData[1];
                        businessCommon = new BusinessCommon();
                        businessCommon.ErrorExp = ex;
                        businessCommon.MakeErrorFile();
                        StaticDataCommon.ErrorFlg = true;
                    }
                }

                // フォルダリストをフォルダレコードも含めて出力
                Hashtable makeBackupFolderHashtable = new Hashtable();
                List<string> secondFolderAdd = new List<string>();
                for (int i = 0; i < FileList.Count; i++)
                {
                    string[] fileFolderData = FileList[i].Split(char.Parse("\t"));
                    try
                    {
                        if (fileFolderData[0] == "D")
                        {
                            // Each subfolder becomes a D line with its own last-write time. The
                            // compare step treats these like files, and the copy step only creates
                            // them.
                            string[] folders = fileUtil.GetFoldersMostDeep(fileFolderData[1], "*.*");

                            foreach (string folder in folders)
                            {
                                string hashValue = (string)makeBackupFolderHashtable[folder];
                                if (hashValue == null)
                                {
                                    fileUtil.WriteLine("D" + "\t" + folder + "\t" + System.IO.File.GetLastWriteTime(folder));
                                    makeBackupFolderHashtable.Add(folder, File.GetLastWriteTime(folder).ToString());
                                    secondFolderAdd.Add("D" + "\t" + folder + "\t" + File.GetLastWriteTime(folder));
                                }
                            }
                        }
                        else
                        {
                            // This lookup uses the file table from the first pass. A single-file
                            // entry is therefore written again here only if the first pass did not
                            // record it, and in that case it is added to the folder table.
                            string hashValue = (string)makeBackupFileHashtable[fileFolderData[1]];
                            if (hashValue == null)
                            {
                                try
                                {
                                    fileUtil.WriteLine("F" + "\t" + fileFolderData[1] + "\t" + File.GetLastWriteTime(fileFolderData[1]));
                                    makeBackupFolderHashtable.Add(fileFolderData[1], File.GetLastWriteTime(fileFolderData[1]).ToString());
                                    secondFolderAdd.Add("F" + "\t" + fileFolderData[1] + "\t" + File.GetLastWriteTime(fileFolderData[1]));
                                }
                                catch (System.Exception ex)
                                {
                                    ex.Source = fileFolderData[1];
                                    businessCommon = new BusinessCommon();
                                    businessCommon.ErrorExp = ex;
                                    businessCommon.MakeErrorFile();
                                    StaticDataCommon.ErrorFlg = true;
                                }
                            }
                        }
                    }
                    catch (System.Exception ex)
                    {
                        ex.Source = fileFolderData[1];

                        businessCommon = new BusinessCommon();
                        businessCommon.ErrorExp = ex;
                        businessCommon.MakeErrorFile();
                        StaticDataCommon.ErrorFlg = true;
                    }
                }
                
                // Files go first and folders after them, each in the order found.
                foreach(string item in firstFileAdd)
                {
                    this.backupFileList.Add(item);
                }
                foreach(string item in secondFolderAdd)
                {
                    this.backupFileList.Add(item);
                }


                // The list file is flushed and closed only after both passes have written to it.
                fileUtil.Flush();
                fileUtil.CloseTxtFile();
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}

/*
 * Fills the settings form from the stored system settings when the form loads. The constructor
 * reads the settings once through getSetupData. MainProcess then pushes them into the controls in
 * this order: execution time combos, backup destination, generation count list, the backup-target
 * grid read from the target list file, backup mode, shutdown flag and mail fields. Each list file
 * line is tab separated with the path in the second field, the "D" or "F", tab, path format that
 * btnSetting_Click writes. Both branches of the grid setup end with one blank row whose delete
 * cell is locked.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace MilestoneBackupSetup.Business.MilestonBackupSettingBiz
{
    /// <summary>
    /// 【MilestoneBackupTools環境設定】画面Load時の処理クラス
    /// </summary>
    public class MilestonBackupSetting_Load : MilestoneBackupCommon.Business.ControlProcessCommon
    {

        /// <summary>
        /// The form whose controls are filled; the cast in the constructor throws
        /// InvalidCastException for any other Form type.
        /// </summary>
        private MilestoneBackupSetup.Forms.MilestonBackupSetting processForm;



        /// <summary>
        /// フォルダを指定した時のデフォルトフォルダを取得
        /// </summary>
        public string SelectFolder { get; set; }

        /// <summary>
        /// Holds the settings read in the constructor, and every value that MainProcess and the
        /// private helpers show comes from this one read.
        /// </summary>
        MilestoneBackupCommon.Common.EnvironmentalGetOrSetting environmentalGetOrSetting;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frm">【MilestoneBackupTools環境設定】ターゲットフォーム</param>
        public MilestonBackupSetting_Load(System.Windows.Forms.Form frm)
        {
            try
            {
                // The cast runs before the settings are read, so a wrong form type fails before
                // the settings file is touched.
                processForm = (MilestoneBackupSetup.Forms.MilestonBackupSetting)frm;

                //システム設定ファイル情報操作クラスを作成（初期化）
                environmentalGetOrSetting = new MilestoneBackupCommon.Common.EnvironmentalGetOrSetting();

                //システム設定ファイルから設定情報取得
                environmentalGetOrSetting.getSetupData();

            }
            catch (Exception ex)
            {

                throw ex;
            }
        }

        /// <summary>
        /// 処理
        /// </summary>
        public override void MainProcess()
        {
            try
            {

                //作業実行時刻を設定

                setExecuteTime();

                

                // Shown as stored with no existence check here; btnSetting_Click checks that the
                // folder exists when saving.
                processForm.txtBackupDestination.Text = environmentalGetOrSetting.backupFolder;

                //世代ファイル作成数
                int numMax=0;
                // The fallback of 10 gives the items "1" to "10"; a non-empty value that is not a
                // number makes int.Parse throw, and the outer catch rethrows it.
                if(!string.IsNullOrEmpty( environmentalGetOrSetting.numberOfGenerationsMax))
                {
                    numMax = int.Parse(environmentalGetOrSetting.numberOfGenerationsMax);
                }
                else
                {
                    numMax = 10;
                }
                // Runs from 1 to numMax inclusive, so a numMax of 0 or less leaves the list empty.
                for (int i=1;i<numMax+1;i++)
                {
                    processForm.cmbGenerationsNum.Items.Add( i.ToString());
                }

                // The selection is the stored numberOfGenerations when it passes CheckNumString,
                // and a value above numMax is reset to 1, e.g. stored "15" with a max of 10
                // selects "1". If the check fails, num stays 0 and "0" is assigned, which is not
                // one of the added items.
                int num = 0;
                Milestone.Utility.StringUtil stringUtil = new Milestone.Utility.StringUtil();
                if (stringUtil.CheckNumString(environmentalGetOrSetting.numberOfGenerations))
                {
                    num = int.Parse(environmentalGetOrSetting.numberOfGenerations);

                    if (num > numMax)
                    {
                        num = 1;
                    }
                }

                processForm.cmbGenerationsNum.SelectedItem = num.ToString();

                // Uses its own SpreadOperation bound to spdBackupTarget.
                SetBackupFolderOrFile();

                //バックアップファイル取得モードを表示
                //差分バックアップ：0
                //上書きバックアップ：1
                if (environmentalGetOrSetting.backupMode == "1")
                {
                    // Only "1" selects overwrite mode; any other value, including empty, selects
                    // differential mode.
                    processForm.rdoModeDifference.Checked = false;
                    processForm.rdoModeOverwrite.Checked = true;
                }
                else
                {
                    processForm.rdoModeDifference.Checked = true;
                    processForm.rdoModeOverwrite.Checked = false;
                }

                //実行後シャットダウンを行うかどうかの設定表示
                if (environmentalGetOrSetting.shutDownOn=="1")
                {
                    // Only "1" turns shutdown on.
                    processForm.chkShutdown.Checked = true;
                }
                else
                {
                    processForm.chkShutdown.Checked = false;
                }

                //Mail送受信情報の表示
                if (environmentalGetOrSetting.useMail == "1")
                {
                    // The six mail controls are enabled together only when useMail is "1", the
                    // same rule chkUseMail_CheckedChanged applies when the box is toggled.
                    processForm.chkUseMail.Checked = true;
                    processForm.txtMailAddress.Enabled = true;
                    processForm.txtSMTPServer.Enabled = true;
                    processForm.txtPort.Enabled = true;
                    processForm.txtUserID.Enabled = true;
                    processForm.txtPassword.Enabled = true;
                    processForm.btnMailSendCheck.Enabled = true;

                }
                else
                {
                    processForm.chkUseMail.Checked = false;
                    processForm.txtMailAddress.Enabled = false;
                    processForm.txtSMTPServer.Enabled = false;
                    processForm.txtPort.Enabled = false;
                    processForm.txtUserID.Enabled = false;
                    processForm.txtPassword.Enabled = false;
                    processForm.btnMailSendCheck.Enabled = false;


                }
                // The mail text boxes are filled in both branches, so disabled fields still show
                // the stored values.
                processForm.txtMailAddress.Text = environmentalGetOrSetting.mailAddress;
                processForm.txtSMTPServer.Text = environmentalGetOrSetting.smtpServer;
                processForm.txtPort.Text = environmentalGetOrSetting.smtpPort;
                processForm.txtUserID.Text = environmentalGetOrSetting.userID;


                // Copied from the settings object as is; this class has no decoding step.
                processForm.txtPassword.Text = environmentalGetOrSetting.passWord;


            }
            catch (Exception ex)
            {
                throw ex;
            }


        }


        /// <summary>
        /// 作業実行時刻を設定
        /// </summary>
        private void setExecuteTime()
        {
            try
            {
                Milestone.Utility.StringUtil stringUtil = new Milestone.Utility.StringUtil();
                // executionTime is split on ':', and the pieces choose combo indexes rather than
                // items.
                string[] item = environmentalGetOrSetting.executionTime.Split(':');

                // Fewer or more than two pieces clear both combos; only exactly two pieces, e.g.
                // "9:30", go on to set the indexes.
                if ((item != null) && (item.Length > 2) || (item.Length <= 1))
                {
                    processForm.cmbBackupTimeH.SelectedIndex = -1;
                    processForm.cmbBackupTimeM.SelectedIndex = -1;
                }
                else
                {

                    // The hour index is the hour number itself, so "09" selects index 9, and a
                    // value of 24 or above clears the hour combo.
                    if (!string.IsNullOrEmpty(item[0]) && (int.Parse(item[0]) < 24))
                    {
                        if (stringUtil.CheckNumString(item[0]))
                        {
                            processForm.cmbBackupTimeH.SelectedIndex = int.Parse(item[0]);
                        }
                        else
                        {
                            processForm.cmbBackupTimeH.SelectedIndex = -1;
                        }

                    }
                    else
                    {
                        processForm.cmbBackupTimeH.SelectedIndex = -1;
                    }

                    // A minute value of 59 or above clears the minute combo.
                    if (!string.IsNullOrEmpty(item[1]) && (int.Parse(item[1]) < 59))
                    {
                        if (stringUtil.CheckNumString(item[1]))
                        {
                            // The index is the minute divided by 10 with integer division, e.g.
                            // "30" gives 3 and "45" gives 4.
                            processForm.cmbBackupTimeM.SelectedIndex = int.Parse(item[1]) / 10;
                        }
                        else
                        {
                            processForm.cmbBackupTimeM.SelectedIndex = -1;
                        }
                    }
                    else
                    {
                        processForm.cmbBackupTimeM.SelectedIndex = -1;
                    }

                }



            }
            catch (Exception ex)
            {

                throw ex;
            }
        }





        /// <summary>
        /// バックアップ対象のフォルダまたはファイルを設定
        /// </summary>
        private void SetBackupFolderOrFile()
        {
            // Declared outside the try so the finally block can flush and close it.
            Milestone.Utility.FileUtil fileUtil = new Milestone.Utility.FileUtil();
            try
            {
                int i = 0;
                MilestoneBackupSetup.Business.Common.SpreadOperation spreadOperation = new MilestoneBackupSetup.Business.Common.SpreadOperation();
                spreadOperation.TargetSpread = processForm.spdBackupTarget;

                // The list file sits beside the executable, and its name comes from
                // targetFolderFileListFileName.
                string targetListFile = new Milestone.Utility.SystemUtil().GetExePath() + "\\" + environmentalGetOrSetting.targetFolderFileListFileName;
                if (System.IO.File.Exists(targetListFile))
                {
                    fileUtil.OpenTxtFile(targetListFile, "R", System.Text.Encoding.UTF8);

                    // 全行（文字列配列）を取得
                    System.Collections.Generic.List<string> lines = fileUtil.ReadLine();

                    // 取得した文字列配列を使って反復処理
                    foreach (var line in lines)
                    {
                        // Field 1 is the path after the type letter; a line with no tab has no
                        // field 1, so the indexing throws.
                        string[] item = line.Split(char.Parse("\t"));
                        // Row 0 is filled in place, so the sheet must already have that row, and
                        // each later line first inserts a row at i. With two lines, rows 0 and 1
                        // hold paths and i ends at 2.
                        if (!(i < 1)) spreadOperation.AddRow(i);

                        spreadOperation.SetRow(i, item[1]);

                        i++;

                    }

                    //空行追加
                    spreadOperation.AddRow(i);

                    // The trailing blank row gets empty text and a locked delete cell; with two
                    // lines this is row 2.
                    spreadOperation.SetRow(i, "");
                    spreadOperation.CellLocked(i, 2, true);

                }
                else
                {

                    // With no list file, row 0 alone becomes the blank, locked row.
                    spreadOperation.SetRow(i, "");
                    spreadOperation.CellLocked(i, 2, true);
                }

            }
            catch (Exception ex)
            {

                throw ex;
            }
            finally
            {
                // Runs on every path, including when the list file was missing and never opened.
                fileUtil.Flush();
                fileUtil.CloseTxtFile();

            }


        }



    }
}

/*
 * Saves the settings form. InitialProcess validates in order and warns and clears controlFlg on
 * the first failure. The destination folder must exist, the five mail fields must be filled when
 * mail is on, and a non-empty port must pass CheckNumString. Every grid row except the trailing
 * blank one must be an existing folder or file. MainProcess reloads the stored settings,
 * overwrites them with the form values, works out the next execution date and saves through
 * setSettingParam. It then rewrites the target list file with one line per row: "D" or "F", a tab,
 * and the path, the format MilestonBackupSetting_Load reads.
 */
using System;
using System.IO;

namespace MilestoneBackupSetup.Business.MilestonBackupSettingBiz
{
    /// <summary>
    /// 「設定」ボタンのクリックイベント処理クラス
    /// </summary>
    class btnSetting_Click : MilestoneBackupCommon.Business.ControlProcessCommon
    {

        private MilestoneBackupSetup.Forms.MilestonBackupSetting processForm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frm">【MilestoneBackupTools環境設定】ターゲットフォーム</param>
        public btnSetting_Click(System.Windows.Forms.Form frm)
        {
            processForm = (MilestoneBackupSetup.Forms.MilestonBackupSetting)frm;
        }

        /// <summary>
        /// イベント処理前チェック
        /// </summary>
        public override void InitialProcess()
        {
            try
            {

                // Checked first, so a missing destination stops the save before any mail check.
                if (!System.IO.Directory.Exists( processForm.txtBackupDestination.Text.Trim()))
                {
                    Milestone.Dialog.DialogMessage.ShowWarningMessage("バックアップ先フォルダには、存在するフォルダを指定してください。", "", "MilestoneBackupSetting");
                    base.controlFlg = false; //後続の処理を行わない
                    return;
                }


                // The mail fields are checked only while mail is on; with mail off they may be
                // left empty.
                if (processForm.chkUseMail.Checked)
                {
                    //メールを使用する設定時

                    bool errorFlag = false;
                    string mailMessage = "";

                    // Each empty field overwrites mailMessage, so only the last empty field in
                    // order is reported, e.g. with the address and password both empty, the
                    // password message appears.
                    if (string.IsNullOrEmpty(processForm.txtMailAddress.Text.Trim()))
                    {
                        errorFlag = true;
                        mailMessage = "送信先アドレスが未入力です。";
                    }
                    if (string.IsNullOrEmpty(processForm.txtSMTPServer.Text.Trim()))
                    {
                        errorFlag = true;
                        mailMessage = "SMTPサーバが未入力です。";
                    }
                    if (string.IsNullOrEmpty(processForm.txtPort.Text.Trim()))
                    {
                        mailMessage = "ポート番号が未入力です。";
                        errorFlag = true;
                    }
                    if (string.IsNullOrEmpty(processForm.txtUserID.Text.Trim()))
                    {
                        errorFlag = true;
                        mailMessage = "ユーザIDが未入力です。";
                    }
                    if (string.IsNullOrEmpty(processForm.txtPassword.Text.Trim()))
                    {
                        errorFlag = true;
                        mailMessage = "パスワードが未入力です。";
                    }

                    if (errorFlag)
                    {
                        Milestone.Dialog.DialogMessage.ShowWarningMessage(mailMessage, "", "MilestoneBackupSetting");
                        base.controlFlg = false; //後続の処理を行わない
                        return;

                    }


                }

                Milestone.Utility.StringUtil stringUtil = new Milestone.Utility.StringUtil();

                // The port format is checked whether or not mail is on, but only when the box is
                // non-empty.
                if (!string.IsNullOrEmpty(processForm.txtPort.Text.Trim()))
                {
                    if (!stringUtil.CheckNumString(processForm.txtPort.Text.Trim()))
                    {
                        Milestone.Dialog.DialogMessage.ShowWarningMessage("ポート番号は数値を入力してください。", "", "MilestoneBackupSetting");
                        base.controlFlg = false; //後続の処理を行わない
                        return;
                    }
                }

                //バックアップ対象は、設定を書き込む前に全行がフォルダーかファイルかを確認
                for (int i = 0; i < processForm.spdBackupTarget_Sheet1.Rows.Count - 1; i++)
                {
                    // The loop stops at Rows.Count - 1 to skip the blank row kept at the end of
                    // the grid; an empty path in any other row fails both exists checks.
                    string targetPath = processForm.spdBackupTarget_Sheet1.Cells[i, 0].Text;
                    if (!Directory.Exists(targetPath) && !File.Exists(targetPath))
                    {
                        Milestone.Dialog.DialogMessage.ShowWarningMessage("指定したパスがフォルダー、または、ファイルではありません。", "", "MilestoneBackupSetting");
                        base.controlFlg = false; //後続の処理を行わない
                        return;
                    }
                }


            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 登録処理
        /// </summary>
        public override void MainProcess()
        {
            try
            {

                Milestone.Utility.SystemUtil systemUtil = new Milestone.Utility.SystemUtil();
                Milestone.Utility.FileUtil fileUtil = new Milestone.Utility.FileUtil();

                MilestoneBackupCommon.Common.EnvironmentalGetOrSetting environGetSet = new MilestoneBackupCommon.Common.EnvironmentalGetOrSetting();

                // Read first, so values the form does not show, such as nextExecutionDate and
                // targetFolderFileListFileName used below, come from the stored settings.
                environGetSet.getSetupData();

                // Built as "hour:minute" from the selected combo items, e.g. "9" and "30" give
                // "9:30", the form setExecuteTime splits on load.
                environGetSet.executionTime =  processForm.cmbBackupTimeH.SelectedItem.ToString() + ":" + processForm.cmbBackupTimeM.SelectedItem.ToString();


                environGetSet.backupFolder = processForm.txtBackupDestination.Text.Trim();
                // The UNC form from ConvertUncFromNetworkPath is stored alongside the path as
                // typed.
                environGetSet.backupFolderUNC = fileUtil.ConvertUncFromNetworkPath(environGetSet.backupFolder);

                environGetSet.numberOfGenerations = processForm.cmbGenerationsNum.SelectedItem.ToString();

                // Differential writes "0" and overwrite writes "1", the values
                // MilestonBackupSetting_Load reads back.
                if (processForm.rdoModeDifference.Checked) {

                    environGetSet.backupMode = "0";
                }
                else
                {
                    environGetSet.backupMode = "1";
                }

                if (processForm.chkShutdown.Checked)
                {
                    environGetSet.shutDownOn = "1";
                }
                else
                {
                    environGetSet.shutDownOn = "0";
                }


                //'NextDate を設定
                bool nextFlg = false;
                // The stored next date is reused only if it still lies in the future; nextFlg
                // marks every case that falls back to tomorrow.
                string nextExecutionDate = environGetSet.nextExecutionDate;
                //'有効な値がない場合は、明日の指定時刻を設定
                if (string.IsNullOrEmpty(nextExecutionDate))
                {
                    nextFlg = true;
                }
                else
                {
                    //'中身をスペースでチェックし、日付と時刻に分解
                    string[] date = nextExecutionDate.Split(' ');
                    // The stored value must be one date and one time separated by a single space;
                    // anything else falls back.
                    if ((date.Length != 2))
                    {
                        nextFlg = true;
                    }
                    else
                    {
                        //'日付と時刻がちゃんととれるかどうか確認
                        Milestone.Utility.DateTimeUtil dateTimeUtil = new Milestone.Utility.DateTimeUtil();

                        // A date part that fails CheckDateFormat also falls back.
                        if (!dateTimeUtil.CheckDateFormat(date[0]))
                        {
                            nextFlg = true;
                        }
                        else
                        {
                            //'次回実行日が現在の日時を下回っていたら明日の指定時刻を取得
                            DateTime dtTmp = DateTime.Parse(date[0] + " " + environGetSet.executionTime);

                            // The stored date is joined with the new executionTime and its old
                            // time part is dropped, so moving the time later on a pending day
                            // keeps that day; a result at or before now falls back.
                            if (dtTmp <= DateTime.Now)
                            {
                                nextFlg = true;
                            }
                            else
                            {
                                // Reformatted with the current culture's short date and time
                                // patterns.
                                nextExecutionDate = dtTmp.ToShortDateString() + " " + dtTmp.ToShortTimeString();
                            }
                        }
                    }

                }

                if (nextFlg)
                {
                    // Fallback: tomorrow's date in short form followed by the new executionTime,
                    // so even a time later today moves to tomorrow.
                    DateTime tmp = DateTime.Now;
                    tmp = tmp.AddDays(1);
                    nextExecutionDate = tmp.ToShortDateString().Trim();

                    nextExecutionDate = nextExecutionDate.Trim() + " " + environGetSet.executionTime;

                }


                if (processForm.chkUseMail.Checked)
                {
                    environGetSet.useMail = "1";
                }
                else
                {
                    environGetSet.useMail = "0";
                }
                environGetSet.mailAddress = processForm.txtMailAddress.Text.Trim();
                environGetSet.smtpServer = processForm.txtSMTPServer.Text.Trim();
                environGetSet.smtpPort = processForm.txtPort.Text.Trim();
                environGetSet.userID = processForm.txtUserID.Text.Trim();
                // Unlike the other mail fields, the password is taken without trimming.
                environGetSet.passWord = processForm.txtPassword.Text;

                environGetSet.nextExecutionDate = nextExecutionDate;

                // The settings are saved before the list file is written, so a problem while
                // writing the list leaves the new settings in place.
                environGetSet.setSettingParam();

                // The same file name and location that MilestonBackupSetting_Load reads.
                string filePath = systemUtil.GetExePath() + "\\" + environGetSet.targetFolderFileListFileName;

                fileUtil.OpenTxtFile(filePath, "W" , System.Text.Encoding.UTF8);

                for (int i = 0; i < processForm.spdBackupTarget_Sheet1.Rows.Count-1; i++)
                {
                    string targetPath = processForm.spdBackupTarget_Sheet1.Cells[i, 0].Text;
                    if (Directory.Exists(targetPath))
                    {
                        // Each line becomes a type letter, a tab and the path: "D" for a folder,
                        // "F" for a file.
                        targetPath = "D" + "\t" + targetPath;
                    }
                    else if (File.Exists(targetPath))
                    {
                        targetPath = "F" + "\t" + targetPath;
                    }
                    else
                    {
                        // Reached only if a path vanished after InitialProcess checked it; the
                        // file is closed with the lines written so far, and the completion message
                        // is skipped.
                        Milestone.Dialog.DialogMessage.ShowWarningMessage("指定したパスがフォルダー、または、ファイルではありません。", "", "MilestoneBackupSetting");

                        fileUtil.Flush();
                        fileUtil.CloseTxtFile();

                        return;
                    }

                    fileUtil.WriteLine(targetPath);
                }

                fileUtil.Flush();
                fileUtil.CloseTxtFile();

                Milestone.Dialog.DialogMessage.ShowInfoMessage("バックアップ設定を完了しました。", "", "MilestoneBackupSetting");



            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}

/*
 * Tests whether the backup destination can be written to. InitialProcess stops the run when the
 * destination box is empty. MainProcess writes a small test file, COPYTEST.txt, beside the
 * executable, copies it into the destination and reports success or failure. The local test file
 * is deleted either way, and the copied one is deleted after a successful copy.
 */
using System;
namespace MilestoneBackupSetup.Business.MilestonBackupSettingBiz
{
    /// <summary>
    /// '[バックアップ先フォルダ 確認]ボタンのクリックイベント処理クラス
    /// </summary>
    class btnConfirmation_Click : MilestoneBackupCommon.Business.ControlProcessCommon
    {

        private MilestoneBackupSetup.Forms.MilestonBackupSetting processForm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frm">【MilestoneBackupTools環境設定】ターゲットフォーム</param>
        public btnConfirmation_Click(System.Windows.Forms.Form frm)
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
                base.InitialProcess();

                // This check also gives MainProcess a non-empty path, which the last-character
                // check there needs.
                if (string.IsNullOrEmpty(processForm.txtBackupDestination.Text.Trim()))
                {
                    Milestone.Dialog.DialogMessage.ShowErrorMessage("バックアップ先フォルダが設定されていません。", "", "MilestoneBackupSetting");
                    base.controlFlg = false; //後続の処理を行わない
                    return;
                }

            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// 登録処理
        /// </summary>
        public override void MainProcess()
        {
            Milestone.Utility.SystemUtil systemUtil = new Milestone.Utility.SystemUtil();
            Milestone.Utility.FileUtil fileUtil = new Milestone.Utility.FileUtil();

            try
            {
                string filePath = systemUtil.GetExePath() + "\\COPYTEST.txt";
                fileUtil.OpenTxtFile(filePath, "W", System.Text.Encoding.UTF8);
                fileUtil.WriteLine(System.DateTime.Now.ToString() + "\r\n" + "MilestoneBackupSetting用テストファイルです。\r\nこのファイルは削除して問題ありません。");

                fileUtil.Flush();
                fileUtil.CloseTxtFile();

                string copyFilePath = processForm.txtBackupDestination.Text.Trim();
                // A backslash is added only when missing, so "D:\Backup" and "D:\Backup\" both
                // give "D:\Backup\COPYTEST.txt".
                if (copyFilePath.Trim().Substring(copyFilePath.Length-1) != "\\")
                {
                    copyFilePath += "\\";
                }
                copyFilePath += "COPYTEST.txt";

                try
                {
                    // File.Copy without the overwrite flag throws when the destination already
                    // holds COPYTEST.txt, so that case ends in the failure branch, just as a
                    // missing or unwritable folder does.
                    System.IO.File.Copy(filePath, copyFilePath);
                }
                catch
                {
                    // The failure is handled here with a warning and a return and never reaches
                    // the outer catch.
                    System.IO.File.Delete(filePath);
                    Milestone.Dialog.DialogMessage.ShowWarningMessage("コピー確認に失敗しました。\r\n指定されたバックアップ先フォルダにファイル、または、フォルダをバックアップできません。", "", "MilestoneBackupSetting");
                    return;
                }


                // Both copies are removed before the success message.
                System.IO.File.Delete(filePath);
                System.IO.File.Delete(copyFilePath);

                Milestone.Dialog.DialogMessage.ShowInfoMessage("バックアップ先フォルダに指定可能です。", "", "MilestoneBackupSetting");
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}

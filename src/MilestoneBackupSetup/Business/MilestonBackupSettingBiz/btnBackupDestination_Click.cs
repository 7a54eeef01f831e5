/*
 * Lets the user pick the backup destination in the form's shared folder dialog and writes the
 * chosen path into txtBackupDestination. Cancelling leaves the text box unchanged.
 */
using System;

namespace MilestoneBackupSetup.Business.MilestonBackupSettingBiz
{
    /// <summary>
    /// 　[バックアップ先フォルダ...]ボタンのクリックイベント処理クラス
    /// </summary>
    public class btnBackupDestination_Click : MilestoneBackupCommon.Business.ControlProcessCommon
    {
        private MilestoneBackupSetup.Forms.MilestonBackupSetting processForm;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="frm">【MilestoneBackupTools環境設定】ターゲットフォーム</param>
        public btnBackupDestination_Click(System.Windows.Forms.Form frm)
        {
            processForm = (MilestoneBackupSetup.Forms.MilestonBackupSetting)frm;
        }

        /// <summary>
        /// 登録処理
        /// </summary>
        public override void MainProcess()
        {
            try
            {

                // The grid's setting button uses the same dialog, so the description is set again
                // on each use.
                processForm.folderBrowserDialog.Description = "フォルダを指定してください。";

                if (processForm.folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {

                    // Only an OK result replaces the text.
                    processForm.txtBackupDestination.Text = processForm.folderBrowserDialog.SelectedPath;

                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
